/*
 * Shows Game.Score on this object's TextMeshPro, refreshed every frame.
 */
using TMPro;
using UnityEngine;

using Assets.Source;

public class Score : MonoBehaviour
{
    TextMeshPro text;
    private void Start()
    {
        text = GetComponent<TextMeshPro>();
    }
    private void Update()
    {
        text.text = $"{Game.Score}";
    }
}
