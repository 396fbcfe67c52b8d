using Assets.Source;
using UnityEngine;

/// <summary>
/// Chooses win or lose once at Start; reaching WinScore exactly counts as a win.
/// </summary>
public class WinLoseImage : MonoBehaviour
{
    public GameObject Win;
    public GameObject Lose;
    // Start is called before the first frame update
    void Start()
    {
        if (Game.WinScore <= Game.Score)
        {
            Win.SetActive(true);
        }
        else
        {
            Lose.SetActive(true);
        }
    }
}
