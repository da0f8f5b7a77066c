/*
 * Drives one launched particle. A ConstantForce2D pushes it, and on its first collision with
 * another ParticleController it raises onCollision with the first contact point, removes the force
 * and destroys itself after destroyDelay seconds. SetModel chooses its sprite by index into
 * sprites.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleController : MonoBehaviour
{
    public delegate void OnCollision(Vector2 point);
    public event OnCollision onCollision;


    public ConstantForce2D constantForce;
    public Vector2 Force
    {
        get
        {
            return constantForce.force;
        }
        set
        {
            constantForce.force = value;
        }
    }

    public bool collided;

    public float destroyDelay = 0.2f;

    public UI2DSprite spriteRenderer;
    public List<Sprite> sprites;

    void Awake()
    {
        if (spriteRenderer == null)
        {
            spriteRenderer = GetComponent<UI2DSprite>();
        }
    }

    public void SetModel(int modelID)
    {
        spriteRenderer.sprite2D = sprites[modelID];
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // collided lets the reaction run once per particle, and collisions with anything that is
        // not a particle are ignored below.
        if (collision.gameObject == null || collided)
        {
            return;
        }
        if (collision.gameObject.GetComponent<ParticleController>() != null)
        {
            collided = true;
            if (onCollision != null)
                onCollision(collision.contacts[0].point);
            Destroy(gameObject, destroyDelay);
            Force = Vector2.zero;
        }
    }
}
