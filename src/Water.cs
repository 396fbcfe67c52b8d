/*
 * A shot that flies along moveDir at Speed and, on reaching Destination, acts on colliders within
 * 1.25 units before destroying itself.
 */
using Assets.Source;
using UnityEngine;

public class Water : MonoBehaviour
{
    public float Speed = 12f;
    [HideInInspector]
    public Vector3 moveDir;

    [HideInInspector]
    public Vector2 Destination;
    private CircleCollider2D collider;
    void Start()
    {
        collider = GetComponent<CircleCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.up = moveDir;
        transform.position += moveDir * Time.deltaTime * Speed;
        // Arrival means being within one frame's travel; at Speed 12 and 60 frames a second that
        // is 0.2 units.
        if ((transform.position.XY() - Destination).magnitude <= Time.deltaTime * Speed)
        {
            var overlaps = Physics2D.OverlapCircleAll(transform.position, 1.25f);
            foreach(Collider2D oc in overlaps)
            {
                Tree tree;
                // At most one burning tree is hit; a tile earlier in the list still gains a unit,
                // and the loop also ends when that unit makes a safe zone.
                if (oc.TryGetComponent(out tree))
                {
                    if (tree.FireLevel > 0)
                    {
                        tree.Hit();
                        break;
                    }
                }
                Tile tile;
                if (oc.TryGetComponent(out tile))
                {
                    if (tile.AddGrowingUnit(1))
                    {
                        break;
                    }
                }
            }
            
            Destroy(gameObject);
        }
    }
}
