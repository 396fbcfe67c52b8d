/*
 * Serializable animal data: cage weight, score awarded on drop, and bar icon.
 */
using UnityEngine;

namespace Assets.Source
{
    [System.Serializable]
    public class AnimalInfo
    {
        public int Weight;
        public int Score;
        public GameObject Icon;
    }
}
