/*
 * Tracks a tree's fire level: water hits lower it by one, and after DecayStartTime seconds without
 * a hit a burning tree regrows one level every DecaySpeed seconds up to MaxFireLevel; at zero it
 * goes out for good.
 */
using UnityEngine;

public class Tree : MonoBehaviour
{
    public bool OnFire = true;
    public float MaxFireLevel = 10f;
    [HideInInspector]
    public float FireLevel;
    public float DecayStartTime = 2f;
    private float lastTimeHitTimer;
    public float DecaySpeed = 0.25f;
    private float decayTimer;
    public GameObject[] Fires = new GameObject[0];
    // Start is called before the first frame update
    void Start()
    {
        FireLevel = MaxFireLevel;
    }
    public void PutOffFire()
    {
        foreach(var fire in Fires)
        {
            fire.SetActive(false);
        }
        OnFire = false;
    }
    void Update()
    {
        ResizeFire();
        // Going out clears OnFire, which also halts the regrowth below.
        if (FireLevel == 0f)
        {
            if (OnFire)
            {
                PutOffFire();
            }
        }
        if (OnFire && FireLevel < MaxFireLevel)
        {
            if (lastTimeHitTimer >= DecayStartTime)
            {
                // With decayTimer at zero, the first level comes back as soon as the delay ends.
                if (decayTimer <= 0)
                {
                    decayTimer = DecaySpeed;
                    ++FireLevel;
                }
                decayTimer -= Time.deltaTime;
            }
        }
        lastTimeHitTimer += Time.deltaTime;
    }
    private void ResizeFire()
    {
        foreach(var fire in Fires)
        {
            // Flames scale with the remaining share, so 4 of 10 gives 0.4.
            fire.transform.localScale = Vector3.one * (FireLevel / MaxFireLevel);
        }
    }
    public void Hit()
    {
        lastTimeHitTimer = 0;
        --FireLevel;
    }
}
