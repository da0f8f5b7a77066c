/*
 * Runs one player's side of a timed click contest: it spawns a particle, waits for the player's
 * click (or a random delay for a CPU player), reports the click to the GameController and launches
 * the particle. StartEarly watches for clicks before the real wait and reports them as early;
 * StartGame waits for the counted click and times it. StopCoroutines only sets a flag that the
 * running waits check. A human wait then ends on its next frame, and a CPU wait skips its click
 * after the delay. Particle collisions are passed on through this object's own onCollision event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public delegate void OnCollision(Vector2 point);
    public event OnCollision onCollision;

    public int points;
    public bool isCPU;

    public bool shouldStopCoroutines;

    public string axisClick;
    public string axisMove;

    public float minClickTime = 0.75f;
    public float maxClickTime = 1.0f;

    public GameController gameController;

    public Transform spawnTransform;
    public Vector2 particleForce = new Vector2(1, 0);
    public ParticleController particleControllerPrefab;
    protected ParticleController particleController;

    public AudioSource audioSourceNormal;
    public AudioSource audioSourceEarly;
    public UILabel nameLabel;
    public List<string> particleNames;

    void Start()
    {
        if (gameController == null)
        {
            gameController = FindObjectOfType<GameController>();
        }
    }

    public void StartEarly()
    {
        shouldStopCoroutines = false;
        StartCoroutine(WaitForClickEarly());
    }

    public void StartGame()
    {
        shouldStopCoroutines = false;
        StartCoroutine(WaitForClick());
    }

    public void StopCoroutines()
    {
        shouldStopCoroutines = true;
    }

    IEnumerator WaitForClickEarly()
    {
        if (isCPU)
        {
            yield return 0;
        }
        else
        {
            bool wasClicked = false;
            while (wasClicked == false && !shouldStopCoroutines)
            {
                // Any non-zero value on the click axis counts as a click; it is reported once and
                // then the loop ends.
                if (Input.GetAxis(axisClick) != 0)
                {
                    wasClicked = true;
                    ClickedEarly();
                }
                yield return 0;
            }
        }
        yield return 0;
    }

    IEnumerator WaitForClick()
    {
        float time = 0;
        if (isCPU)
        {
            // The CPU delay is drawn between min and max divided by difficulty. For example,
            // difficulty 2 with the defaults gives 0.375 to 0.5 s, and that same delay is reported
            // as its time.
            time = Random.Range(minClickTime / gameController.difficulty, maxClickTime / gameController.difficulty);
            yield return new WaitForSeconds(time);
            if (!shouldStopCoroutines)
            {
                Clicked(time);
            }
        }
        else
        {
            bool wasClicked = false;
            // time grows by deltaTime only after each yield, so a click seen on the very first
            // frame reports 0.
            while (wasClicked == false && !shouldStopCoroutines)
            {
                if (Input.GetAxis(axisClick) != 0)
                {
                    wasClicked = true;
                    Clicked(time);
                }
                yield return 0;
                time += Time.deltaTime;
            }
        }
        yield return 0;
    }

    void ClickedEarly()
    {
        gameController.ClickedEarly(this);
        audioSourceEarly.Play();
    }

    void Clicked(float time)
    {
        gameController.Clicked(this, time);
        LaunchParticle();
    }

    public void InstantiateParticle(int modelID)
    {
        particleController = (ParticleController)Instantiate(particleControllerPrefab, spawnTransform.position, spawnTransform.rotation);
        particleController.transform.SetParent(spawnTransform, false);
        // Subscribed per particle and removed in ParticleCollided after its first collision.
        particleController.onCollision += ParticleCollided;
        particleController.SetModel(modelID);
        nameLabel.text = particleNames[modelID];
    }

    public void DestroyParticle()
    {
        if (particleController != null)
        {
            // Only the most recently instantiated particle is tracked, because InstantiateParticle
            // overwrites the reference.
            Destroy(particleController.gameObject);
        }
        nameLabel.text = string.Empty;
    }

    void LaunchParticle()
    {
        // An immediate impulse, then a constant force of twice particleForce that keeps pushing
        // until the particle's collision sets it to zero.
        particleController.GetComponent<Rigidbody2D>().AddForce(particleForce * 1f, ForceMode2D.Impulse);
        particleController.Force = particleForce * 2f;
        audioSourceNormal.Play();
    }

    void ParticleCollided(Vector2 point)
    {
        particleController.onCollision -= ParticleCollided;
        if (onCollision != null)
            onCollision(point);
        nameLabel.text = string.Empty;
    }
}
