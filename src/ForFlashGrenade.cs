/*
 * A pooled flash grenade. While it counts down, a timer label on the canvas follows its screen
 * position. When the Explosion coroutine fires, it flashes a plane, spawns scorch, blast and
 * sound, and raises ambient light to 2. It also freezes every on-screen enemy and the player
 * within 3 units. isFirstTime is true during the countdown and false afterwards. Once it is false,
 * Update fades the ambient light back to 1, then re-enables all on-screen enemies and the player's
 * controls and returns the grenade to the pool. Start handles the first throw, and OnEnable each
 * later reuse.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class ForFlashGrenade : MonoBehaviour
{
    public GameObject grenadeTimeTexture;

    /// <summary>
    /// Countdown in seconds, shown on the label and reset to 3.5 after each explosion.
    /// </summary>
    private float timer = 3.5f;
    private float rangeX;
    private float rangeY;

    private float x;
    private float y;

    private GameObject canvas;
    private GameObject time;
    private GameObject plane;

    private LevelController levelControl;
    private GameObject player;

    public GameObject afterExplosion;
    public GameObject explosion;

    public GameObject audioForLevel;
    public AudioClip flashSound;
    public AudioClip explosionSound;

    private GameObject afterExp;

    /// <summary>
    /// Being true at first keeps OnEnable from spawning a second label on the first activation,
    /// since OnEnable runs before Start.
    /// </summary>
    private bool isFirstTime = true;

    void Start()
    {
        player = GameObject.Find("Player").gameObject;
        levelControl = GameObject.Find("LEVEL_CONTROLLER").GetComponent<LevelController>();
        canvas = GameObject.Find("Canvas").gameObject;
        plane = canvas.transform.GetChild(1).gameObject;
        time = GameObjectPool.Spawn(grenadeTimeTexture, transform.position, Quaternion.Euler(0, 0, 0));
        time.transform.SetParent(canvas.transform);
        time.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        StartCoroutine("Explosion");       
    }

    void OnEnable()
    {
        if (!isFirstTime)
        {
            time = GameObjectPool.Spawn(grenadeTimeTexture, transform.position, Quaternion.Euler(0, 0, 0));
            time.transform.SetParent(canvas.transform);
            time.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            StartCoroutine("Explosion");
            // A reused grenade is shown again and counts down anew: the fade in Update waits for
            // this throw's explosion to clear isFirstTime.
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).GetComponent<MeshRenderer>().enabled = true;
            }
            isFirstTime = true;
        }
    }

    void Update()
    {
        // Viewport coordinates run from 0 to 1 across the visible screen.
        rangeX = Camera.main.WorldToViewportPoint(transform.position).x;
        rangeY = Camera.main.WorldToViewportPoint(transform.position).y;

        if (time)
        {
            x = rangeX;
            y = rangeY;

            // The countdown label is clamped to the viewport edges (the top less its 0.1 lift), so
            // an off-screen grenade still shows its timer at the border.
            if (rangeX > 1f) { x = 1; }
            if (rangeX < 0f) { x = 0; }
            if (rangeY > 0.9f) { y = 0.9f; }
            if (rangeY < 0f) { y = 0; }

            // The 0.1 raises the label just above the grenade on screen.
            time.GetComponent<RectTransform>().position =
                Camera.main.ViewportToScreenPoint(new Vector3(x, y + 0.1f, 0));
            timer -= Time.deltaTime;
            // Shows the raw float value of the remaining time.
            time.gameObject.GetComponent<Text>().text = timer.ToString();
        }

        // Nothing below runs until this throw's explosion has cleared isFirstTime.
        if (!isFirstTime && RenderSettings.ambientIntensity > 1f)
        {
            // Drops by a fixed step each frame, not per second: from 2 down to 1 takes 200 frames.
            RenderSettings.ambientIntensity -= 0.005f;
        }
        else if (!isFirstTime && RenderSettings.ambientIntensity <= 1)
        {
            RenderSettings.ambientIntensity = 1f;
            // Every on-screen enemy is restored, not only those frozen, and each gets NavMeshAgent
            // speed 1.25.
            for (int i = 0; i < levelControl.enemyOnScreen.Count; i++)
            {
                levelControl.enemyOnScreen[i].GetComponent<BasePersonController>().enabled = true;
                levelControl.enemyOnScreen[i].GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 1.25f;
                levelControl.enemyOnScreen[i].GetComponent<Animator>().enabled = true;
            }
            player.GetComponent<Sample>().enabled = true;
            GameObjectPool.Unspawn(gameObject);
        }
    }


    IEnumerator Explosion()
    {
        // The wait length is read once when the coroutine starts, while Update keeps counting the
        // label down alongside it.
        yield return new WaitForSeconds(timer);

        float rnd = Random.Range(0f, 360f);

        plane.SetActive(true);

        // In the scene at build index 6 the scorch is placed at height 15.5; elsewhere at 0.1.
        if (SceneManager.GetActiveScene().buildIndex == 6)
        {
            afterExp = GameObjectPool.Spawn(afterExplosion,
            new Vector3(transform.position.x, 15.5f, transform.position.z), Quaternion.Euler(-90f, rnd, 0f));
        }
        else
        {
            afterExp = GameObjectPool.Spawn(afterExplosion,
            new Vector3(transform.position.x, 0.1f, transform.position.z), Quaternion.Euler(-90f, rnd, 0f));
        }

        afterExp.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        GameObjectPool.Spawn(explosion,
            new Vector3(transform.position.x, 0.1f, transform.position.z), Quaternion.Euler(90f, rnd, 0f));

        GameObject newAudio = GameObjectPool.Spawn(audioForLevel,
            transform.position, transform.rotation);
        newAudio.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("Volume");
        newAudio.GetComponent<AudioSource>().clip = explosionSound;
        newAudio.GetComponent<AudioSource>().Play();
               
        // The PlayerController's DestroyMusic coroutine is handed the audio object once it starts
        // playing.
        player.GetComponent<PlayerController>().StartCoroutine("DestroyMusic", newAudio);

        RenderSettings.ambientIntensity = 2f;
        for (int i = 0; i < levelControl.enemyOnScreen.Count; i++)
        {
            // Enemies within 3 units stop thinking, moving and animating until the fade in Update
            // restores them.
            if (Vector3.Distance(levelControl.enemyOnScreen[i].transform.position, transform.position) <= 3f)
            {
                levelControl.enemyOnScreen[i].GetComponent<BasePersonController>().enabled = false;
                levelControl.enemyOnScreen[i].GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 0f;
                levelControl.enemyOnScreen[i].GetComponent<Animator>().enabled = false;
            }
        }

        if (Vector3.Distance(player.transform.position, transform.position) <= 3f)
        {
            player.GetComponent<Sample>().enabled = false;
            player.GetComponent<PlayerController>().animator.SetBool("isWalk", false);
        }

        // The label goes back to the pool with its text reset and is detached from the canvas, so
        // the next throw starts clean.
        GameObjectPool.Unspawn(time.gameObject);
        timer = 3.5f;
        time.GetComponent<Text>().text = timer.ToString();
        time.transform.parent = null;           

        // The grenade meshes are hidden while the object stays active, because its Update must
        // keep running to perform the fade.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<MeshRenderer>().enabled = false;
        }

        // Starts the ambient fade and restore in Update.
        isFirstTime = false;

        // The flash plane stays visible for 0.2 seconds.
        yield return new WaitForSeconds(0.2f);

        plane.SetActive(false);
    }
}
