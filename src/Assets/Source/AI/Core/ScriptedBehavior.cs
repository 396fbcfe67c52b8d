/*
 * Holds an array of timelines on a game object and steps each one once per physics tick, in array
 * order; Start calls Init on every timeline before any update runs.
 */
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System;
using UnityEngine;

namespace Assets.Source.AI.Core
{
    public class ScriptedBehavior : SerializedMonoBehaviour
    {
        [ListDrawerSettings(ShowIndexLabels = true), NonSerialized, OdinSerialize]
        public TimeLine[] TimeLines;
        
        void Start()
        {
            for (int i = 0; i < TimeLines.Length; i++)
            {
                TimeLines[i].Init(gameObject, this);
            }
        }

        /// <summary>
        /// Using FixedUpdate ties timeline progress to the fixed physics step rather than to the
        /// frame rate.
        /// </summary>
        private void FixedUpdate()
        {
            for (int i = 0; i < TimeLines.Length; i++)
            {
                TimeLines[i].Update(gameObject);
            }
        }
    }
}
