// Stand-in of the engine's text package (TMPro) and of its inspector package (Odin: Sirenix.*),
// for running these scripts off the engine: nothing is drawn, and the inspector's attributes only
// mark fields. Odin-serialized fields are copied when an object is instantiated (Object.Instantiate).
using System;

namespace TMPro
{
    public class TextMeshPro : UnityEngine.Component
    {
        public string text;
    }

    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}

namespace Sirenix.OdinInspector
{
    public class SerializedMonoBehaviour : UnityEngine.MonoBehaviour { }

    public class ListDrawerSettingsAttribute : Attribute
    {
        public bool ShowIndexLabels;
    }

    public class ShowOdinSerializedPropertiesInInspectorAttribute : Attribute { }

    public class HorizontalGroupAttribute : Attribute
    {
        public HorizontalGroupAttribute(string group) { }
    }

    public class ReadOnlyAttribute : Attribute { }
}

namespace Sirenix.Serialization
{
    public class OdinSerializeAttribute : Attribute { }
}
