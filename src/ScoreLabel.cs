/*
 * Writes Game.Score into the assigned UI text every frame.
 */
using TMPro;
using UnityEngine;
using Assets.Source;

public class ScoreLabel : MonoBehaviour
{
    public TextMeshProUGUI text;
    private void Update()
    {
        text.text = $"{Game.Score}";
    }
}
