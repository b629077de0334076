/*
 * Walks this object toward target each frame while move is set, and mirrors move into the
 * AudioManager step sound flag.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public GameObject target { get; set; }
    public float speed;
    public bool move;

    void Start()
    {
    }

    void Update()
    {
        // Tell Audio Manager player is moving
        if (AudioManager.instance != null) AudioManager.instance.playStepSounds = move;
        if (move)
        {
            // speed is in units per second: at speed 2 and a 0.02 second frame the step is 0.04.
            // MoveTowards never overshoots, and target must be set whenever move is true.
            float step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, target.transform.position, step);
        }
    }
}
