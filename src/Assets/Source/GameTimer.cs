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
            // Remainder and integer division split the count; seconds take two digits, so 125 shows
            // as 2:05.
            string seconds = $"{Game.Timer % 60:00}";
            string minutes = $"{Game.Timer / 60}";

            tMesh.text = $"{minutes}:{seconds}";
        }
    }
}
