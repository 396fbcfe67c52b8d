/*
 * Each frame, copies values from pluggable getters into named float properties of one material;
 * AnimatedValue pairs a shader property name with its source.
 */
using Assets.Source.AI.Core;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace Assets.Source.Plugin
{
    public class AnimateMaterial : SerializedMonoBehaviour
    {
        public Material material;
        public AnimatedValue<float>[] floats;
        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            if (floats != null)
            {
                for (int i = 0; i < floats.Length; i++)
                {
                    var t = floats[i];

                    // The getter is read fresh every frame, so the shader follows whatever the
                    // source returns now.
                    material.SetFloat(t.ShaderValueName, t.Getter.Value);

                }
            }
        }
    }

    public class AnimatedValue<T>
    {
        public string ShaderValueName;
        public IValue<T> Getter;
    }
}
