/*
 * Each frame counts up and, once TimeToDeath seconds pass with GettingSaved still false, marks the
 * animal Dead and shows XEyes; Player sets GettingSaved when a pickup starts.
 */
using Assets.Source;
using UnityEngine;

public class Animal : MonoBehaviour
{
    public AnimalInfo info;
    public GameObject XEyes;
    public float TimeToDeath = 5f;
    [HideInInspector]
    public bool GettingSaved;
    [HideInInspector]
    public bool Dead;
    private float timer;
    
    private void Update()
    {
        timer += Time.deltaTime;
        if (timer >= TimeToDeath && !GettingSaved)
        {
            Dead = true;
            XEyes.SetActive(true);
        }
    }
}
