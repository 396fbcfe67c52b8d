using TMPro;
using UnityEngine;

namespace Assets.Source
{
    class GameTimer : MonoBehaviour
    {
        private TextMeshPro tMesh;
        void Start()
        {
            tMesh = GetComponent<TextMeshPro>();
        }
        void Update()
        {
            // Remainder and integer division split the count, so 125 shows as 2:5.
            string seconds = $"{Game.Timer % 60}";
            string minutes = $"{Game.Timer / 60}";

            tMesh.text = $"{minutes}:{seconds}";
        }
    }
}
