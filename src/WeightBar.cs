/*
 * A bar of animal icons mirroring the player's cage, reached through static methods that use the
 * instance set in Awake. Icons are kept in pickup order, so RemoveLast pairs with Player dropping
 * the newest animal.
 */
using Assets.Source;
using System.Collections.Generic;
using UnityEngine;

public class WeightBar : MonoBehaviour
{
    public float iconPadding = 2f;
    private int iconIndex = 0;
    private static WeightBar bar;
    private static List<GameObject> icons = new List<GameObject>();
    private void Awake()
    {
        bar = this;
    }

    public static void AddIcon(AnimalInfo info)
    {
        GameObject a = Instantiate(info.Icon);
        a.transform.parent = bar.transform;
        // Each icon starts at the cage weight before this animal, so weights 3 then 4 put icons at
        // x 0 and 3; the animal must already be in the cage.
        int prevValue = Player.player.CageWeightCurrent - Player.player.animalsInCage[Player.player.animalsInCage.Count - 1].Weight;
        a.transform.localPosition = Vector3.right * prevValue;
        icons.Add(a);
        bar.iconIndex++;
    }
    public static void ResetIcons()
    {
        for(int i = bar.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(bar.transform.GetChild(i).gameObject);
        }
        icons.Clear();
        bar.iconIndex = 0;
    }
    public static void RemoveLast()
    {
        if (icons.Count > 0)
        {
            Destroy(icons[icons.Count-1]);
            icons.RemoveAt(icons.Count - 1);
            bar.iconIndex--;
        }
    }
}
