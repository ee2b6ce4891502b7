using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Spawns swarmCount sprites, each on a pivot, and keeps track of how many are still alive.
/// </summary>
public class RatSwarm : MonoBehaviour
{
    public int swarmCount = 6;
    //the number of units which are removed per hit
    public int ratsPerHit = 2;
    public float scale = 0.1f;

    public GameObject spritePrefab, deathPrefab;
    Transform trans;
    SphereCollider coll;

    List<GameObject> sprites, pivots;

    int currentCount;
    bool verticalMovement;

    void Awake()
    {
        trans = transform;
        coll = collider as SphereCollider;
        // The collider radius grows with the swarm size. The defaults give 0.1 × 6 = 0.6.
        coll.radius = scale * swarmCount;

        currentCount = swarmCount;

        sprites = new List<GameObject>();
        pivots = new List<GameObject>();
        //make children to act as the sprite holders
        for (int i = 0; i < swarmCount; i++)
        {
            //make a sprite
            GameObject sprite = Instantiate(spritePrefab) as GameObject;
            Transform spriteTrans = sprite.transform;
            sprites.Add(sprite);

            //make a pivot to hold the sprite which rotates
            GameObject pivot = new GameObject("pivot");
            Transform pivotTrans = pivot.transform;
            //make the swarm the parents
            pivotTrans.parent = trans;
            pivots.Add(pivot);

            //make the pivot the parent of the sprites
            spriteTrans.parent = pivotTrans;


            //dump the child at the origin
            spriteTrans.localPosition = Vector3.zero;

            //pick a random position
            Vector3 pos = Random.insideUnitCircle * scale * swarmCount;
            // Swaps the circle's y into z, so the sprites spread over the horizontal plane.
            pos.z = pos.y;
            pos.y = 0;
            //move the pivot there
            pivotTrans.localPosition = pos;


            //set the start and speed, and ...
            Animator anim = sprite.GetComponent<Animator>();
            // A 50/50 start state; the bound sprites play at speed 1 and the others at speed 2.
            bool boundStart = Random.Range(0, 2) == 0;
            anim.SetBool("bound", boundStart);
            if (boundStart)
            {
                anim.speed = 1;
            }
            else
            {
                anim.speed = 2;
            }
        }
    }

    public void SwitchToAttack()
    {
        //swap to v movement
        verticalMovement = true;

        //perform a the transition for each sprite
        for (int i = 0; i < currentCount; i++)
        {
            //stop the sprite's independent movement
            iTween.Stop(sprites[i]);
            //stop the rotation of the pivot
            iTween.Stop(pivots[i]);

            //pick a randomg positio
            Vector3 pos = Random.insideUnitCircle * scale * swarmCount * 0.75f;
            pos.z = pos.y;
            pos.y = 0;

            //make a new movement
            Hashtable htable = new Hashtable();
            htable["position"] = pos;
            htable["time"] = 0.5f;
            htable["islocal"] = true;
            iTween.MoveTo(pivots[i], htable);

            //flip the sprite and start the vertica movement
            sprites[i].transform.localRotation = Quaternion.Euler(0, 180, 0);
            Animator anim = sprites[i].GetComponent<Animator>();
            anim.SetBool("attack", true);
            anim.speed = 1;

            sprites[i].layer = LayerMask.NameToLayer("3DOverlay");
        }
    }

    public bool RemoveSprite()
    {
        print("removing sprite. current count: " + currentCount);
        //move to the next unit
        currentCount--;

        //run the transition (must occur at decreased index)
        deathRoutine(currentCount);

        
        //if we are out of units
        if (currentCount <= 0)
        {
            enabled = false;
            Destroy(gameObject);

            return false;
        }

        //otherwise
        return true;
    }

    void deathRoutine(int index)
    {
        //spawn a ragdoll and position it at the sprite

        //grab the sprite object at the index
        GameObject sprite = sprites[index];
        GameObject pivot = pivots[index];


        print("Spawned ragdoll");
        GameObject ragdoll = Instantiate(deathPrefab) as GameObject;
        ragdoll.transform.position = pivot.transform.position;
        ragdoll.transform.rotation = sprite.transform.rotation;
        ragdoll.transform.localScale = sprite.transform.localScale;

        //find any rigidbodie(s) we have and add some velocity and torque to them
        Rigidbody[] rigs = ragdoll.GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody rig in rigs)
        {
            // Each ragdoll part is pushed mostly along world forward, with a little random spread,
            // and given a random spin.
            rig.AddForce((Random.insideUnitSphere * 0.25f + Vector3.forward) * 2, ForceMode.VelocityChange);
            rig.AddTorque(Random.insideUnitSphere * 1, ForceMode.VelocityChange);
        }

        //grab the sprite's render properties
        Renderer ragRenderer = ragdoll.GetComponentInChildren<Renderer>();
        Renderer oldRenderer = sprite.GetComponentInChildren<Renderer>();

        //copy the material from the current sprite to the ragdoll
        ragRenderer.sharedMaterial = oldRenderer.sharedMaterial;

        //stop the timers
        iTween.Stop(sprite);
        iTween.Stop(pivot);

        //remove the sprite
        Destroy(pivot);
    }
}
