/*
 * Drives the player's helicopter: while Game.Timer is above zero, each frame reads the mouse, then
 * runs overlap checks, movement, suction, spraying, pickup and drop in that order. The state field
 * holds one activity at a time and gates the rest: a pickup freezes movement and blocks suction,
 * and spraying needs Idle. Move refreshes hoveringTile before suction and drop read it. Pickup and
 * drop change the cage list and the WeightBar icons together, keeping them in the same order.
 */
using Assets.Source;
using Assets.Source.AI.Core;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Player : MonoBehaviour
{
    public float Speed = 5f;
    public float SpraySpeed = 0.25f;
    public float SuckWaterSpeed = 0.1f;
    public float MaxWaterTankCapacity;
    [HideInInspector]
    public float waterTankValue;
    public float TimeToPickupAnimal = 1f;
    public float WindUpTimeSuck = 0.5f;
    public GameObject WaterPrefab;
    public GameObject SprayPoint;
    public GameObject Hose;
    public Camera Camera;
    public GameObject Sprite;
    public Vector2 MovementBounderies;
    public KeyCode UseButton = KeyCode.Space;
    private Vector3 moveDir = Vector3.zero;
    private float lastRotation;
    private float sprayTimer = 0f;
    private Collider2D collider;
    private float animalPickupTimer;
    private float windupWaterSuckTimer;
    private float suckTimer;
    private Animal pickedAnimal;
    private Tile hoveringTile;
    private Vector2 mouseDir;
    private Vector3 mousePos;
    private bool playedEpmtySound = false;
    [HideInInspector]
    public PlayerState state = PlayerState.Idle;
    [HideInInspector]
    public List<AnimalInfo> animalsInCage = new List<AnimalInfo>();
    public int CageWeightCapacity = 10;
    /// <summary>
    /// Sum of cage weights, 0 when empty; with weights 3 and 4 it is 7, so at capacity 10 a
    /// weight-4 animal is refused and a weight-3 one fits.
    /// </summary>
    public int CageWeightCurrent => animalsInCage.Aggregate(0, (acc, ai) => acc + ai.Weight);
    public static Player player;
    private void Awake()
    {
        player = this;
    }
    private void Start()
    {
        collider = GetComponent<Collider2D>();
        waterTankValue = MaxWaterTankCapacity;
        hoveringTile = Tile.GetTile(transform.position);
        SoundManager.PlayBG("Helicopter_Blades");
        SoundManager.PlayMusic("BG");
    }

    private void Update()
    {
        if (Game.Timer > 0)
        {
            mousePos = Camera.ScreenToWorldPoint(Input.mousePosition);
            mouseDir = (transform.position.DirVec(mousePos)).XY().normalized;
            Collide();
            Move();
            SuckWater();
            Shoot();
            PickAnimal();
            DropAnimal();
        }
    }

    void DropAnimal()
    {
        if (hoveringTile.Type == TileType.SafeZone)
        {
            if (Input.GetKeyDown(UseButton))
            {
                // Unloads newest first, matching WeightBar.RemoveLast, and stops at the first
                // animal the tile refuses; with room for 2 left and a cage of weights [2, 3], the
                // 3 is refused and nothing drops.
                for(int i =  animalsInCage.Count - 1; i >= 0 ; i--)
                {
                    if (hoveringTile.PutAnimal(animalsInCage[i]))
                    {
                        WeightBar.RemoveLast();
                        Game.Score += animalsInCage[i].Score;
                        animalsInCage.RemoveAt(i);
                        SoundManager.PlaySFX("Animal_Drop");
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }
    }
    void PickAnimal()
    {
        if (state == PlayerState.PickingAnimal)
        {
            animalPickupTimer += Time.deltaTime;
            if (animalPickupTimer >= TimeToPickupAnimal)
            {
                // The animal enters the cage before AddIcon, which reads the last cage entry to
                // place the icon.
                animalsInCage.Add(pickedAnimal.info);
                WeightBar.AddIcon(pickedAnimal.info);
                Destroy(pickedAnimal.gameObject);
                pickedAnimal = null;
                animalPickupTimer = 0f;
                state = PlayerState.Idle;
            }
        }
    }
    private void SuckWater()
    {
        // Fills only while Space is held over water, the tank isn't full and no pickup is under
        // way; the first WindUpTimeSuck seconds add nothing.
        if (Input.GetKey(KeyCode.Space) && hoveringTile.Type == TileType.Water && waterTankValue < MaxWaterTankCapacity && state != PlayerState.PickingAnimal)
        {
            if(state != PlayerState.SuckingWater)
            {
                SoundManager.PlaySuck();
            }
            state = PlayerState.SuckingWater;
            windupWaterSuckTimer += Time.deltaTime;
            if (windupWaterSuckTimer >= WindUpTimeSuck)
            {
                // suckTimer starts at zero, so the first unit arrives as wind-up ends and then one
                // comes every SuckWaterSpeed seconds; with 0.5 and 0.1, a one-second hold gives
                // about six units.
                suckTimer -= Time.deltaTime;
                if (suckTimer <= 0)
                {
                    ++waterTankValue;
                    suckTimer = SuckWaterSpeed;
                }
            }
        }
        else
        {
            if (state == PlayerState.SuckingWater)
            {
                SoundManager.StopSuck();
                state = PlayerState.Idle;
            }
            // Resetting both timers makes the next suction wait out the full wind-up.
            windupWaterSuckTimer = 0f;
            suckTimer = 0f;
        }
    }
    private void Shoot()
    {
        // Needing Idle blocks spraying during suction or pickup; sprayTimer spaces shots
        // SpraySpeed seconds apart.
        if (Input.GetKey(KeyCode.Mouse0) && waterTankValue > 0 && sprayTimer <= 0 && state == PlayerState.Idle)
        {
            SoundManager.PlaySFX("Water_Spit");
            waterTankValue -= 1;
            Water water = Instantiate(WaterPrefab, SprayPoint.transform.position, Quaternion.identity).GetComponent<Water>();
            water.moveDir = mouseDir;
            water.Destination = mousePos;
            sprayTimer = SpraySpeed;
        }
        // The empty sound plays once each time the tank runs dry and re-arms once water returns.
        if(waterTankValue == 0 && !playedEpmtySound)
        {
            playedEpmtySound = true;
            SoundManager.PlaySFX("Empty_Water_Tank");
        }
        if(waterTankValue > 0)
        {
            playedEpmtySound = false;
        }
        if (sprayTimer > 0)
        {
            sprayTimer -= Time.deltaTime;
        }
    }

    private void Collide()
    {
        // Every animal within 1.25 units is offered, but after one is accepted the state check
        // rejects the rest that frame.
        var overlaps = Physics2D.OverlapCircleAll(transform.position, 1.25f);
        foreach (Collider2D oc in overlaps)
        {
            Animal ob;
            if (oc.TryGetComponent(out ob))
            {
                StartPickAnimal(ob);
            }
        }
    }

    private void StartPickAnimal(Animal animal)
    {
        if (state != PlayerState.PickingAnimal && !animal.Dead)
        {
            // Starts only on the frame UseButton goes down and only if the weight fits;
            // GettingSaved then stops the animal's death timer.
            if (Input.GetKeyDown(UseButton) && CageWeightCurrent + animal.info.Weight <= CageWeightCapacity)
            {
                pickedAnimal = animal;
                animal.GettingSaved = true;
                state = PlayerState.PickingAnimal;
                SoundManager.PlaySFX("Animal_Collect_02");
            }
        }
    }

    private void Move()
    {
        if (state != PlayerState.PickingAnimal)
        {
            Sprite.transform.rotation = Quaternion.Euler(0f, 0f, lastRotation);
            // With opposite keys held, the one pressed first keeps control, since each branch
            // applies only from rest or from its own direction; releasing it gives one zero frame
            // before reversing.
            if (Input.GetKey(KeyCode.W) && (moveDir.y == 0f || moveDir.y == 1f))
            {
                moveDir.y = 1f;
            }
            else if (Input.GetKey(KeyCode.S) && (moveDir.y == 0f || moveDir.y == -1f))
            {
                moveDir.y = -1f;
            }
            else
            {
                moveDir.y = 0f;
            }

            if (Input.GetKey(KeyCode.A) && (moveDir.x == 0f || moveDir.x == -1f))
            {
                moveDir.x = -1f;
            }
            else if (Input.GetKey(KeyCode.D) && (moveDir.x == 0f || moveDir.x == 1f))
            {
                moveDir.x = 1f;
            }
            else
            {
                moveDir.x = 0f;
            }
            // Normalizing keeps diagonal speed equal to straight speed; a step ending outside the
            // bounds is dropped whole, not slid along the edge.
            Vector3 TargetPos = transform.position + moveDir.normalized * Speed * Time.deltaTime;
            if (InsideBounderies(TargetPos))
            {
                transform.position = TargetPos;
            }
            if (moveDir != Vector3.zero)
            {
                // Vector3.Angle is unsigned, so rightward moves negate it; the sprite takes this
                // angle at the start of the next Move and keeps it while no key is held.
                lastRotation = Vector3.Angle(Vector3.up, moveDir);
            }
            if (moveDir.x > 0f)
            {
                lastRotation *= -1f;
            }
        }
        Hose.transform.up = mouseDir;
        hoveringTile = Tile.GetTile(transform.position);
        if (hoveringTile == null)
        {
            Debug.Log("tile is null!");
        }
    }
    /// <summary>
    /// Strict test against a box centred on the origin with half-sizes MovementBounderies; points
    /// on the edge count as outside.
    /// </summary>
    public bool InsideBounderies(Vector3 pos)
    {
        return pos.x < MovementBounderies.x && pos.x > -MovementBounderies.x && pos.y < MovementBounderies.y && pos.y > -MovementBounderies.y;
    }

    public bool PlayerInsideBounderies(Vector3 boundery)
    {
        Vector3 pos = transform.position;
        return pos.x < boundery.x && pos.x > -boundery.x && pos.y < boundery.y && pos.y > -boundery.y;
    }
    public bool PlayerInsideBounderies()
    {
        return InsideBounderies(transform.position);
    }
    
}
