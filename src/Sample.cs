/*
 * Drives a player's rigidbody from two on-screen joysticks, with the left stick moving the body
 * and either stick turning it. Each frame Update reads the PlayerController found on the object
 * named "Player" and does nothing once that controller reports death. In water the body only
 * slides forward. Otherwise stick directions go through MoveOrRotate, which biases each direction
 * and then either turns toward it or steps along it at a speed set by the player's state. While
 * the left stick moves the body, footstep sounds play through pooled audio objects throttled by a
 * coroutine, and fading footprint sprites are laid on alternating sides while a blood-step flag is
 * set. Start lays the first footprint, so alphaStep and leftOrRight carry state from Start into
 * Update.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Position and rotation changes go to this object's Rigidbody, but the forward direction used for
/// sliding and for centred-stick steps comes from the Player object's transform.
/// </summary>
public class Sample : MonoBehaviour
{
    /// <summary>
    /// The left stick drives walking and, while the right stick is idle, facing. The right stick
    /// drives facing and, while active, halves walking speed outside a cart.
    /// </summary>
    public Joystick _JoystickLeft, _JoystickRight;
    
    private Rigidbody playerRigidbody;
    
    /// <summary>
    /// Holds the last left-stick direction, normalized, as read in Update. MoveOrRotate takes a
    /// parameter with the same name, and because Vector3 is a struct, its changes there leave this
    /// field untouched.
    /// </summary>
    public Vector3 movement;
    /// <summary>
    /// Reused buffer for the normalized stick direction passed to MoveOrRotate when turning.
    /// </summary>
    private Vector3 rotate;

    private Animator animator;
    /// <summary>
    /// Supplies the flags, speed, target and aim that Update and MoveOrRotate read each frame.
    /// </summary>
    private PlayerController player;
    
    /// <summary>
    /// The PlayerPrefs key "Blood" chooses which prefab is used: bloodStep for "red" and
    /// bloodStepGreen for "green". Any other value spawns no footprint.
    /// </summary>
    public GameObject bloodStep, bloodStepGreen;
    /// <summary>
    /// Marks where the last footprint was laid. A new one needs the body to be more than 0.5 units
    /// from here.
    /// </summary>
    private Vector3 bloodStepPosition;

    /// <summary>
    /// Pooled prefab that must carry an AudioSource. Each footstep borrows one and returns it after
    /// three seconds.
    /// </summary>
    public GameObject audioForLevel;

    /// <summary>
    /// Forward distance added each Update frame while the player is in water.
    /// </summary>
    public float speedSlip = 0.02f;

    /// <summary>
    /// Records which branch lays the next footprint. It flips between "left" and "right" after each
    /// print.
    /// </summary>
    string leftOrRight = "left";
    /// <summary>
    /// Sets the opacity of the next footprint. Each print lowers it by 0.2 and nothing in this
    /// class raises it again. Starting from 1, a trail shows roughly five prints (1, 0.8, 0.6, 0.4,
    /// 0.2) before it reaches zero or below and the blood-step flags are cleared.
    /// </summary>
    public float alphaStep = 1f;

    /// <summary>
    /// Clips are picked at random for each footstep. The list must not be empty, because
    /// Random.Range(0, 0) returns 0 and indexing an empty list throws.
    /// </summary>
    public List<AudioClip> footSteps = new List<AudioClip>();

    /// <summary>
    /// SoundStep closes this gate when it starts and reopens it after timerBetweenStep, so at most
    /// one footstep sound starts per interval.
    /// </summary>
    bool isStepSound = true;
    public float timerBetweenStep = 0.5f;

    float deathZone = 1024f;
    /// <summary>
    /// Compared against the squared distance of the right knob from its start point. A value of
    /// 1024 means the knob must be at least 32 units out before it turns the body.
    /// </summary>
    float rotateZone = 1024f;

    /// <summary>
    /// Lays the first footprint at this object's position if either blood-step flag is set at
    /// startup. It uses this object's own rotation rather than the flat rotation Update uses. It
    /// then records the Player object's position so Update spaces the next print from it.
    /// </summary>
    void Start()
    {
        // GameObject.Find returns null when no active object has this name, and the GetComponent
        // call then throws, so the Player object must exist when Start runs.
        player = GameObject.Find("Player").GetComponent<PlayerController>();
        animator = GameObject.Find("Player").GetComponent<Animator>();
        playerRigidbody = transform.GetComponent<Rigidbody>();
        
        // If both flags are set, both blocks run: two prints appear and alphaStep drops twice.
        if(player.isBloodStep == true) 
        {
            if(PlayerPrefs.GetString("Blood") == "red")
            {
                GameObject newBloodStep = GameObjectPool.Spawn(bloodStep, transform.position, transform.rotation);
                // A white tint keeps the sprite's own colours, so only the alpha fades.
                newBloodStep.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alphaStep);
            }
            else if(PlayerPrefs.GetString("Blood") == "green")
            {
                GameObject newBloodStep = GameObjectPool.Spawn(bloodStepGreen, transform.position, transform.rotation);
                newBloodStep.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alphaStep);
            }

            alphaStep-=0.2f;
            bloodStepPosition = player.transform.position;
            leftOrRight = "left";
        }
        if(player.isBloodStepZombie == true) 
        {
            if(PlayerPrefs.GetString("Blood") == "red")
            {
                GameObject newBloodStep = GameObjectPool.Spawn(bloodStep, transform.position, transform.rotation);
                // Zombie prints on red blood take a dark red tint, while the green branch below
                // keeps white.
                newBloodStep.GetComponent<SpriteRenderer>().color = new Color(0.55f, 0f, 0f, alphaStep);
            }
            else if(PlayerPrefs.GetString("Blood") == "green")
            {
                GameObject newBloodStep = GameObjectPool.Spawn(bloodStepGreen, transform.position, transform.rotation);
                newBloodStep.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alphaStep);
            }

            alphaStep-=0.2f;
            bloodStepPosition = player.transform.position;
            leftOrRight = "left";
        }
    }

    /// <summary>
    /// Plays one random footstep clip through a pooled audio object at this position. It then holds
    /// isStepSound false for timerBetweenStep seconds, because Update starts this coroutine on
    /// every frame the gate is open.
    /// </summary>
    IEnumerator SoundStep()
    {
        // Closing the gate before the first yield stops Update from starting a second sound on a
        // later frame of the same interval.
        isStepSound = false;

        GameObject newAudio = GameObjectPool.Spawn(audioForLevel, this.transform.position, this.transform.rotation);
        AudioSource newAudioSource = newAudio.GetComponent<AudioSource>();

        // PlayerPrefs.GetFloat returns 0 when the key was never saved, so footsteps are silent
        // until a volume is stored.
        newAudioSource.volume = PlayerPrefs.GetFloat("Volume");
        
        newAudioSource.clip = footSteps[Random.Range(0, footSteps.Count)];
        
        newAudioSource.Play();

        // The release runs as its own coroutine, so the audio object goes back to the pool three
        // seconds after it started, independent of timerBetweenStep.
        StartCoroutine("DestroyMusic", newAudio);

        yield return new WaitForSeconds(timerBetweenStep);
        isStepSound = true;
    }


    /// <summary>
    /// Returns a footstep audio object to the pool after a fixed three seconds, whatever the clip's
    /// length.
    /// </summary>
    IEnumerator DestroyMusic(GameObject newAudio)
    {
        yield return new WaitForSeconds(3);
        GameObjectPool.Unspawn(newAudio);
    }

    /// <summary>
    /// Runs each frame while the player lives. In water the body slides forward. Otherwise the left
    /// stick updates the walk animation, footsteps, footprints and movement, plus facing when the
    /// right stick is idle, and then the right stick turns the body. After that, the build-index-3
    /// boundary check runs.
    /// </summary>
    void Update()
    {
        if(player.isDie == false)
        {
            if(player.isWater == false)
            {
                if(_JoystickLeft.isAction)
                {
                    // The flags are written only on the change into walking. Starting to walk also
                    // ends eating and turns off regenFromBrain.
                    if(animator.GetBool("isWalk") == false)
                    {
                        animator.SetBool("isWalk", true);
                        animator.SetBool("eating", false);

                        player.regenFromBrain = false;
                    }

                    // The left stick sets the facing only while the right stick is idle, which
                    // gives the right stick priority.
                    if((_JoystickLeft.isRotate == true) & (_JoystickRight.isAction == false))
                    {
                        float rotateX = _JoystickLeft.JoystickInput.x;
                        float rotateY = _JoystickLeft.JoystickInput.y;

                        rotate.Set(rotateX, 0f, rotateY);
                        rotate = rotate.normalized;

                        MoveOrRotate(rotate, true);
                    }

                    if(_JoystickLeft.isMove == true)
                    {
                        float moveX = _JoystickLeft.JoystickInput.x;
                        float moveZ = _JoystickLeft.JoystickInput.y;
                    
                        movement.Set(moveX, 0f, moveZ);
                        // Normalizing discards how far the stick is pushed, so walking speed
                        // depends only on the player's state, not on stick deflection.
                        movement = movement.normalized;

                        if(isStepSound == true)
                        {
                            // Started on every frame the gate is open; SoundStep closes the gate
                            // at once.
                            StartCoroutine("SoundStep");
                        }

                        // A print is laid only when three conditions hold: a blood-step flag is
                        // set, the body is more than 0.5 units from the last print, and alpha has
                        // not gone below zero.
                        if((player.isBloodStep == true || player.isBloodStepZombie == true) & (Vector3.Distance(transform.position, bloodStepPosition) > 0.5f & alphaStep >= 0f))
                        {
                            if(leftOrRight == "left")
                            {
                                // Stays null if "Blood" is neither "red" nor "green". In that case
                                // no print appears, but alpha still drops and the side still flips
                                // below.
                                GameObject newBloodStep = null;

                                if(PlayerPrefs.GetString("Blood") == "red")
                                {
                                    //first
                                    if(transform.rotation.eulerAngles.y >= 0 & transform.rotation.eulerAngles.y < 90)
                                    {
                                        // Each quadrant branch places the print 0.1 units sideways
                                        // from the body, perpendicular to its facing. The print
                                        // sits at a fixed height of 0.1 and is tilted 90° about x
                                        // so the sprite lies flat at the body's yaw. For yaw 0
                                        // this gives (x - 0.1, 0.1, z). The matching "right"
                                        // branch reverses the signs, giving (x + 0.1, 0.1, z).
                                        newBloodStep = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x - 0.1f*Mathf.Cos(transform.rotation.eulerAngles.y*Mathf.PI/180f), 0.1f, transform.position.z + 0.1f*Mathf.Sin(transform.rotation.eulerAngles.y*Mathf.PI/180f)), Quaternion.Euler(90f, transform.rotation.eulerAngles.y, 0f));
                                    }
                                    //third
                                    else if(transform.rotation.eulerAngles.y >= 180 & transform.rotation.eulerAngles.y < 270)
                                    {
                                        newBloodStep = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x + 0.1f*Mathf.Cos((transform.rotation.eulerAngles.y-180f)*Mathf.PI/180f), 0.1f, transform.position.z - 0.1f*Mathf.Sin((transform.rotation.eulerAngles.y-180f)*Mathf.PI/180f)), Quaternion.Euler(90f, transform.rotation.eulerAngles.y, 0f));
                                    }
                                    //second
                                    else if(transform.rotation.eulerAngles.y >= 90 & transform.rotation.eulerAngles.y < 180)
                                    {
                                        // eulerAngles.y lies in [0, 360), so one of the four
                                        // branches always matches.
                                        newBloodStep = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x - 0.1f*Mathf.Sin((transform.rotation.eulerAngles.y-90f)*Mathf.PI/180f), 0.1f, transform.position.z - 0.1f*Mathf.Cos((transform.rotation.eulerAngles.y-90f)*Mathf.PI/180f)), Quaternion.Euler(90f, transform.rotation.eulerAngles.y, 0f));
                                    }
                                    //fourth
                                    else if(transform.rotation.eulerAngles.y >= 270 & transform.rotation.eulerAngles.y < 360)
                                    {
                                        newBloodStep = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x + 0.1f*Mathf.Sin((transform.rotation.eulerAngles.y-270f)*Mathf.PI/180f), 0.1f, transform.position.z + 0.1f*Mathf.Cos((transform.rotation.eulerAngles.y-270f)*Mathf.PI/180f)), Quaternion.Euler(90f, transform.rotation.eulerAngles.y, 0f));
                                    }


                                    // Red prints keep the sprite colours under the player's own
                                    // flag and take a dark red tint under the zombie flag. The
                                    // player's flag wins if both are set.
                                    if(player.isBloodStep == true)
                                    {
                                        newBloodStep.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alphaStep);
                                    }
                                    else if(player.isBloodStepZombie == true)
                                    {
                                        newBloodStep.GetComponent<SpriteRenderer>().color = new Color(0.55f, 0f, 0f, alphaStep);
                                    }
                                }
                                else if(PlayerPrefs.GetString("Blood") == "green")
                                {
                                    //first
                                    if(transform.rotation.eulerAngles.y >= 0 & transform.rotation.eulerAngles.y < 90)
                                    {
                                        newBloodStep = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x - 0.1f*Mathf.Cos(transform.rotation.eulerAngles.y*Mathf.PI/180f), 0.1f, transform.position.z + 0.1f*Mathf.Sin(transform.rotation.eulerAngles.y*Mathf.PI/180f)), Quaternion.Euler(90f, transform.rotation.eulerAngles.y, 0f));
                                    }
                                    //third
                                    else if(transform.rotation.eulerAngles.y >= 180 & transform.rotation.eulerAngles.y < 270)
                                    {
                                        newBloodStep = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x + 0.1f*Mathf.Cos((transform.rotation.eulerAngles.y-180f)*Mathf.PI/180f), 0.1f, transform.position.z - 0.1f*Mathf.Sin((transform.rotation.eulerAngles.y-180f)*Mathf.PI/180f)), Quaternion.Euler(90f, transform.rotation.eulerAngles.y, 0f));
                                    }
                                    //second
                                    else if(transform.rotation.eulerAngles.y >= 90 & transform.rotation.eulerAngles.y < 180)
                                    {
                                        newBloodStep = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x - 0.1f*Mathf.Sin((transform.rotation.eulerAngles.y-90f)*Mathf.PI/180f), 0.1f, transform.position.z - 0.1f*Mathf.Cos((transform.rotation.eulerAngles.y-90f)*Mathf.PI/180f)), Quaternion.Euler(90f, transform.rotation.eulerAngles.y, 0f));
                                    }
                                    //fourth
                                    else if(transform.rotation.eulerAngles.y >= 270 & transform.rotation.eulerAngles.y < 360)
                                    {
                                        newBloodStep = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x + 0.1f*Mathf.Sin((transform.rotation.eulerAngles.y-270f)*Mathf.PI/180f), 0.1f, transform.position.z + 0.1f*Mathf.Cos((transform.rotation.eulerAngles.y-270f)*Mathf.PI/180f)), Quaternion.Euler(90f, transform.rotation.eulerAngles.y, 0f));
                                    }

                                    // Green prints ignore which flag is set and always use a white
                                    // tint.
                                    newBloodStep.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alphaStep);
                                }


                                
                                // Alpha drops and the side flips even when no prefab matched.
                                alphaStep-=0.2f;

                                leftOrRight = "right";

                                // Once alpha is at or below zero, the trail ends for this class:
                                // the cleared flags and the alphaStep >= 0 test both block further
                                // prints.
                                if(alphaStep <= 0)
                                {
                                    player.isBloodStep = false;
                                    player.isBloodStepZombie = false;
                                }
                            }
                            else if(leftOrRight == "right")
                            {   
                                // Mirrors the left branch with every offset sign reversed, so this
                                // print lands on the opposite side of the body from the previous
                                // one.
                                GameObject newBloodStep = null;

                                if(PlayerPrefs.GetString("Blood") == "red")
                                {
                                    //first
                                    if(transform.rotation.eulerAngles.y >= 0 & transform.rotation.eulerAngles.y < 90)
                                    {
                                        newBloodStep = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x + 0.1f*Mathf.Cos(transform.rotation.eulerAngles.y*Mathf.PI/180f), 0.1f, transform.position.z - 0.1f*Mathf.Sin(transform.rotation.eulerAngles.y*Mathf.PI/180f)), Quaternion.Euler(90f, transform.rotation.eulerAngles.y, 0f));
                                    }
                                    //third
                                    else if(transform.rotation.eulerAngles.y >= 180 & transform.rotation.eulerAngles.y < 270)
                                    {
                                        newBloodStep = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x - 0.1f*Mathf.Cos((transform.rotation.eulerAngles.y-180f)*Mathf.PI/180f), 0.1f, transform.position.z + 0.1f*Mathf.Sin((transform.rotation.eulerAngles.y-180f)*Mathf.PI/180f)), Quaternion.Euler(90f, transform.rotation.eulerAngles.y, 0f));
                                    }
                                    //second
                                    else if(transform.rotation.eulerAngles.y >= 90 & transform.rotation.eulerAngles.y < 180)
                                    {
                                        newBloodStep = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x + 0.1f*Mathf.Sin((transform.rotation.eulerAngles.y-90f)*Mathf.PI/180f), 0.1f, transform.position.z + 0.1f*Mathf.Cos((transform.rotation.eulerAngles.y-90f)*Mathf.PI/180f)), Quaternion.Euler(90f, transform.rotation.eulerAngles.y, 0f));
                                    }
                                    //fourth
                                    else if(transform.rotation.eulerAngles.y >= 270 & transform.rotation.eulerAngles.y < 360)
                                    {
                                        newBloodStep = GameObjectPool.Spawn(bloodStep, new Vector3(transform.position.x - 0.1f*Mathf.Sin((transform.rotation.eulerAngles.y-270f)*Mathf.PI/180f), 0.1f, transform.position.z - 0.1f*Mathf.Cos((transform.rotation.eulerAngles.y-270f)*Mathf.PI/180f)), Quaternion.Euler(90f, transform.rotation.eulerAngles.y, 0f));
                                    }

                                    if(player.isBloodStep == true)
                                    {
                                        newBloodStep.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alphaStep);
                                    }
                                    else if(player.isBloodStepZombie == true)
                                    {
                                        newBloodStep.GetComponent<SpriteRenderer>().color = new Color(0.55f, 0f, 0f, alphaStep);
                                    }
                                }
                                else if(PlayerPrefs.GetString("Blood") == "green")
                                {
                                    //first
                                    if(transform.rotation.eulerAngles.y >= 0 & transform.rotation.eulerAngles.y < 90)
                                    {
                                        newBloodStep = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x + 0.1f*Mathf.Cos(transform.rotation.eulerAngles.y*Mathf.PI/180f), 0.1f, transform.position.z - 0.1f*Mathf.Sin(transform.rotation.eulerAngles.y*Mathf.PI/180f)), Quaternion.Euler(90f, transform.rotation.eulerAngles.y, 0f));
                                    }
                                    //third
                                    else if(transform.rotation.eulerAngles.y >= 180 & transform.rotation.eulerAngles.y < 270)
                                    {
                                        newBloodStep = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x - 0.1f*Mathf.Cos((transform.rotation.eulerAngles.y-180f)*Mathf.PI/180f), 0.1f, transform.position.z + 0.1f*Mathf.Sin((transform.rotation.eulerAngles.y-180f)*Mathf.PI/180f)), Quaternion.Euler(90f, transform.rotation.eulerAngles.y, 0f));
                                    }
                                    //second
                                    else if(transform.rotation.eulerAngles.y >= 90 & transform.rotation.eulerAngles.y < 180)
                                    {
                                        newBloodStep = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x + 0.1f*Mathf.Sin((transform.rotation.eulerAngles.y-90f)*Mathf.PI/180f), 0.1f, transform.position.z + 0.1f*Mathf.Cos((transform.rotation.eulerAngles.y-90f)*Mathf.PI/180f)), Quaternion.Euler(90f, transform.rotation.eulerAngles.y, 0f));
                                    }
                                    //fourth
                                    else if(transform.rotation.eulerAngles.y >= 270 & transform.rotation.eulerAngles.y < 360)
                                    {
                                        newBloodStep = GameObjectPool.Spawn(bloodStepGreen, new Vector3(transform.position.x - 0.1f*Mathf.Sin((transform.rotation.eulerAngles.y-270f)*Mathf.PI/180f), 0.1f, transform.position.z - 0.1f*Mathf.Cos((transform.rotation.eulerAngles.y-270f)*Mathf.PI/180f)), Quaternion.Euler(90f, transform.rotation.eulerAngles.y, 0f));
                                    }

                                    newBloodStep.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alphaStep);
                                }

                                alphaStep-=0.2f;

                                if(alphaStep <= 0)
                                {
                                    player.isBloodStep = false;
                                    player.isBloodStepZombie = false;
                                }

                                leftOrRight = "left";
                            }

                            // Spacing is measured from this object's position, whereas Start
                            // recorded the Player object's position.
                            bloodStepPosition = transform.position;
                        }

                        // Movement runs after the footprint step, so prints use the position from
                        // before this frame's step.
                        MoveOrRotate(movement, false);
                    }
                }
                else
                {
                    // With the left stick idle, no MovePosition runs, so the body stops where it
                    // is.
                    if(animator.GetBool("isWalk") == true)
                    {
                        animator.SetBool("isWalk", false);
                    }
                }

                // The right stick turns the body only while its knob is off its parent's position
                // and the player has no target. This path and the left-stick turn never run in the
                // same frame: the left one needs the right stick idle and this one needs it
                // active.
                if((_JoystickRight.isAction == true) & (_JoystickRight.isRotate == true) & (_JoystickRight.transform.position != _JoystickRight.parent.transform.position) & (player.target == null))
                {
                    float rotateX = _JoystickRight.JoystickInput.x;
                    float rotateY = _JoystickRight.JoystickInput.y;

                    rotate.Set(rotateX, 0f, rotateY);
                    rotate = rotate.normalized;

                    MoveOrRotate(rotate, true);
                }
            }
            else
            {
                // In water, stick input is ignored and the body drifts along the Player object's
                // forward by speedSlip each frame.
                playerRigidbody.MovePosition(transform.position + player.transform.forward * speedSlip);
            }

            #region TankLevelRed
            // In the scene at build index 3, z is clamped at -25, and isExitGame is called on
            // every frame the body would cross that line.
            if(SceneManager.GetActiveScene().buildIndex == 3)
            {
                if(transform.position.z < -25)
                {
                    transform.position = new Vector3(transform.position.x, transform.position.y, -25);
                    player.isExitGame();
                }
            }
            #endregion
        }
    }

    /// <summary>
    /// Biases the given direction by about 45°. It then either turns the body toward that direction
    /// with RotateTowards on the rigidbody (rotating true) or moves the body one step along it
    /// (rotating false). Update calls it with normalized stick directions.
    /// </summary>
    void MoveOrRotate(Vector3 movement, bool rotating)
    {
        //группа плавного поворота
        #region SmoothRotationJoyStik
        if(movement.x >= 0f & movement.z >= 0f)
        {
            // Each quadrant branch shifts the direction by about 45° from +x toward +z. For
            // example, (0,0,1) becomes about (-0.707, 0, 0.707) and (1,0,0) becomes about (0.293,
            // 0, 0.293). Length is not kept, which does not matter: turning uses LookRotation and
            // moving normalizes again. 0.785 and 45*PI/180 are both about 45° in radians.
            if(movement.z >= movement.x)
            {
                movement = new Vector3(movement.x - Mathf.Cos(0.785f), 0f, movement.z - (1f - Mathf.Cos(0.785f)));
            }
            else
            {
                movement = new Vector3(movement.x - Mathf.Cos(0.785f), 0f, movement.z + (1f - Mathf.Cos(0.785f)));
            }
        }
        else if(movement.x > 0f & movement.z < 0f)
        {
            // A zero component falls to the first or third branch through their >= and <= tests,
            // so every input matches exactly one branch. Example here: (0.707, 0, -0.707) becomes
            // about (0.414, 0, 0).
            if(Mathf.Abs(movement.z) <= Mathf.Abs(movement.x))
            {
                movement = new Vector3(movement.x - (1f - Mathf.Cos(45f*Mathf.PI/180f)), 0f, movement.z + Mathf.Cos(45f*Mathf.PI/180f));
            }
            else
            {
                movement = new Vector3(movement.x + (1f - Mathf.Cos(45f*Mathf.PI/180f)), 0f, movement.z + Mathf.Cos(45f*Mathf.PI/180f));
            }
        }
        else if(movement.x <= 0f & movement.z <= 0f)
        {
            if(movement.z <= movement.x)
            {
                movement = new Vector3(movement.x + Mathf.Cos(0.785f), 0f, movement.z + (1f - Mathf.Cos(0.785f)));
            }
            else
            {
                movement = new Vector3(movement.x + Mathf.Cos(0.785f), 0f, movement.z - (1f - Mathf.Cos(0.785f)));
            }
        }
        else if(movement.x < 0f & movement.z > 0f)
        {
            if(Mathf.Abs(movement.z) <= Mathf.Abs(movement.x))
            {
                movement = new Vector3(movement.x + (1f - Mathf.Cos(45f*Mathf.PI/180f)), 0f, movement.z - Mathf.Cos(45f*Mathf.PI/180f));
            }
            else
            {
                movement = new Vector3(movement.x - (1f - Mathf.Cos(45f*Mathf.PI/180f)), 0f, movement.z - Mathf.Cos(45f*Mathf.PI/180f));
            }
        }
        #endregion

        // Squared distance of the right knob's anchored position from its start, compared with
        // rotateZone without taking a square root.
        float distancePowRight = Mathf.Pow(_JoystickRight.tempTrans.anchoredPosition.x - _JoystickRight.tempStart.x, 2) + Mathf.Pow(_JoystickRight.tempTrans.anchoredPosition.y - _JoystickRight.tempStart.y, 2);

        if((rotating == true) & (movement != Vector3.zero))
        {
            if(_JoystickRight.isRight == true)
            {
                // Right-stick turning needs the knob beyond rotateZone and both input components
                // nonzero, so a stick held exactly on an axis does not turn the body.
                if(distancePowRight >= rotateZone  && (_JoystickRight.JoystickInput.x != 0 & _JoystickRight.JoystickInput.y != 0))
                {
                    // The turn rate scales with stick deflection at 625 times the magnitude, in
                    // degrees per second. For example, magnitude 1 at 0.02 s per frame allows
                    // 12.5° of turn that frame.
                    float distance = Mathf.Pow(Mathf.Pow(_JoystickRight.JoystickInput.x, 2) + Mathf.Pow(_JoystickRight.JoystickInput.y, 2), 0.5f);
                                
                    Quaternion newRotation = Quaternion.LookRotation(movement);
                    playerRigidbody.MoveRotation(Quaternion.RotateTowards(transform.rotation, newRotation, 625f * distance * Time.deltaTime));
                }
            }
            else if(_JoystickLeft.isLeft == true && (_JoystickLeft.JoystickInput.x != 0 & _JoystickLeft.JoystickInput.y != 0))
            {
                // Left-stick turning runs at a fixed 500 degrees per second, or 10° at 0.02 s per
                // frame. It is skipped whenever the right stick reports isRight.
                Quaternion newRotation = Quaternion.LookRotation(movement);
                playerRigidbody.MoveRotation(Quaternion.RotateTowards(transform.rotation, newRotation, 500f*Time.deltaTime));
            }
        }
        else
        {
            // With the left stick centred, the biased direction is ignored and the body steps
            // along the Player object's forward instead.
            if(_JoystickLeft.JoystickInput.x == 0 & _JoystickLeft.JoystickInput.y == 0)
            {
                if(player.isCart == false)
                {
                    // The per-call step is 0.03 * speed, halved while the right stick is active.
                    // With speed 5 that is 0.15, or 0.075 while the right stick is in use.
                    if(_JoystickRight.isAction == false)
                    {
                        movement = player.transform.forward * 0.03f * player.speed;
                    }
                    else
                    {
                        movement = player.transform.forward * 0.03f * player.speed/2;
                    }
                }
                else
                {
                    // With a cart, the step is 0.80 of normal when the ForCartMass on player.aim's
                    // first child has a nonzero maxMass, and 0.68 otherwise. With speed 5 that
                    // gives 0.12 or 0.102. The right stick does not halve cart speed.
                    if(player.aim.GetChild(0).GetComponent<ForCartMass>().maxMass != 0)
                    {
                        movement = player.transform.forward * 0.03f * player.speed * 0.80f;
                    }
                    else
                    {
                         movement = player.transform.forward * 0.03f * player.speed * 0.68f;
                    }
                }
            }
            else
            {
                if(player.isCart == false)
                {
                    if(_JoystickRight.isAction == false)
                    {
                        // Same factors as the centred-stick case, applied to the normalized biased
                        // direction instead of the forward vector.
                        movement = movement.normalized * 0.03f * player.speed;
                    }
                    else
                    {
                        movement = movement.normalized * 0.03f * player.speed/2;
                    }
                }
                else
                {
                    if(player.aim.GetChild(0).GetComponent<ForCartMass>().maxMass != 0)
                    {
                        movement = movement.normalized * 0.03f * player.speed * 0.80f;
                    }
                    else
                    {
                        movement = movement.normalized * 0.03f * player.speed * 0.68f;
                    }
                }
            }

            // The step is a fixed distance per call, with no Time.deltaTime factor.
            playerRigidbody.MovePosition(transform.position + movement);
        }
    }
}
