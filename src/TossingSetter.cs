/*
 * Knocks the player back when the EffectSetter reports a toss. OnTossing picks a direction from
 * the Tosser settings, sets the rigidbody velocity and raises EOnTossed. Update then watches
 * distance or time and calls StopTossing, which raises EOnTossedEnd. Only one toss is tracked at a
 * time, and a new one replaces the current one.
 */
using UnityEngine;

public class TossingSetter : MonoBehaviour
{
    public Player player;
    public EffectSetter setter;

    public bool onTossing;

    Vector3 direction;
    Tosser tosser;
    
    Vector3 firstPos;
    float timer;

    public delegate void DOnTossed(bool createText);
    public event DOnTossed EOnTossed;

    public delegate void DOnTossedEnd();
    public event DOnTossedEnd EOnTossedEnd;

    void Awake()
    {
        setter.EOnTossing += OnTossing;
        onTossing = false;
    }

    private void Update()
    {
        if (onTossing)
        {
            timer += Time.deltaTime;
            // ByDistance ends once the player is tosser.distance from the start point and also
            // falls through to the time limit, so it ends on whichever comes first; Update never
            // ends tosses that use other enders.
            if (tosser.ender == TossEnder.ByDistance && Vector3.Distance(firstPos, transform.position) >= tosser.distance)
            {
                StopTossing();
            }
            else if (tosser.ender == TossEnder.ByTime || tosser.ender == TossEnder.ByDistance)
            {
                if (timer >= tosser.time)
                {
                    StopTossing();
                }
            }
        }
    }
    public void OnTossing(EffectRunner effectRunner, Tosser tosser)
    {
        this.tosser = tosser;
        firstPos = transform.position;
        timer = 0;

        direction = GetTossingVector(tosser, effectRunner.effectSource);
        EOnTossed(false);
        onTossing = true;
        // Velocity is set once here, not each frame in Update.
        player.rgbd.velocity = (direction * tosser.force);

    }
    /// <summary>
    /// Stopping leaves the velocity as it is; it only ends the tracking and notifies subscribers.
    /// </summary>
    public void StopTossing()
    {
        onTossing = false;
        tosser = null;
        EOnTossedEnd();
    }
    public Vector3 GetTossingVector(Tosser tosser, Effector effectSource)
    {
        // The vectors are normalized, so the force alone sets the speed. A source at (3,4) with
        // the player at the origin gives (-0.6,-0.8) for OppositeToCenter and (-1,0,0) for
        // OppositeToCenterOnlyX. Equal positions on the axes used give a zero vector, as does an
        // unlisted TossType.
        if(tosser.tossingVector == TossType.OutOfCenter)
        {
            return (effectSource.transform.position - transform.position).normalized;
        }
        else if(tosser.tossingVector == TossType.OppositeToCenter)
        {
            return (transform.position - effectSource.transform.position).normalized;
        }
        else if(tosser.tossingVector == TossType.OppositeToCenterOnlyX)
        {
            return new Vector3(transform.position.x - effectSource.transform.position.x,0,0).normalized;
        }
        else if (tosser.tossingVector == TossType.OppositeToCenterOnlyY)
        {
            return new Vector3(0,transform.position.y - effectSource.transform.position.y, 0).normalized;
        }
        else if (tosser.tossingVector == TossType.SkillCenterOnlyX)
        {
            return new Vector3(effectSource.transform.position.x - transform.position.x, 0, 0).normalized;
        }
        else if (tosser.tossingVector == TossType.SkillCenterOnlyY)
        {
            return new Vector3(0, effectSource.transform.position.y - transform.position.y, 0).normalized;
        }
        else if(tosser.tossingVector == TossType.PlayerDirection)
        {
            return player.controller.direction.normalized;
        }
        else if(tosser.tossingVector == TossType.PlayerRigthDirection)
        {
            return player.controller.direction.normalized * Vector3.right;
        }
        else if (tosser.tossingVector == TossType.PlayerLeftDirection)
        {
            return player.controller.direction.normalized * Vector3.left;
        }
        else if (tosser.tossingVector == TossType.PlayerOppositeDirection)
        {
            return -player.controller.direction.normalized;
        }
        return new Vector3(0,0,0);
    }
}
