using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Copies rigidbodies, colliders and joints from a ragdoll prefab onto matching bones of this
/// object, matching by transform name.
/// </summary>
public class RagdollController : MonoBehaviour
{
    //store the ragdoll properties
    public GameObject ragdollPrefab;

    /// <summary>
    /// Static, so the name map is shared by every instance with the same object name and is built
    /// only once per name. Instances that share a name but use different prefabs will reuse the
    /// first prefab's map.
    /// </summary>
    static Dictionary<string, Dictionary<string,GameObject>> lookup;
	
	//start the ragdoll process
	public void ApplyRagdoll()
    {
        //we keep a lookup for this object's name (assumed to be a prefab instance)
        if (lookup == null)
        {
            //setup this object as a fall through service ... again, not the best way... just a prototype grabbing at things
            lookup = new Dictionary<string, Dictionary<string, GameObject>>();
        }
        //add a lookup entry if necessary
        if (!lookup.ContainsKey(name))
        {
            //make a list to make a map for this list
            Dictionary<string, GameObject> map = new Dictionary<string,GameObject>();
            // Bones that share a name in the prefab collapse to the last one visited, because
            // later entries overwrite earlier ones.
            MakeMap(ragdollPrefab.transform, map);

            //store the map in a lookup for this object's name
            lookup[name] = map;
        }

        
        //now retrieve a gameobject lookup list
        Dictionary<string, GameObject> map2 = lookup[name];

        // Filled during the walk so that joints can be connected to bodies that were already
        // created.
        Dictionary<string, Rigidbody> bodyMap = new Dictionary<string, Rigidbody>();
        //go through each object and copy any of our ragdoll's properties over, for things which we have exisitng bodies
        ApplyToTransform(transform, map2, bodyMap);
    }

    //update the transforms with additional properties
    void ApplyToTransform(Transform target, Dictionary<string, GameObject> map, Dictionary<string, Rigidbody> bodyMap)
    {
        //grab the body
        if (map.ContainsKey(target.name))
        {
            //grab the object from our lookup
            GameObject obj = map[target.name];

            //check for a rigidbody
            Rigidbody body = obj.GetComponent<Rigidbody>();

            //check for certain colliders
            if (body != null)
            {
                //add a rigidbody to the body
                Rigidbody rig = target.gameObject.AddComponent<Rigidbody>();
                // Only the mass is copied; the other rigidbody settings keep their defaults.
                rig.mass = body.mass;

                //save this in the body map
                bodyMap[target.name] = rig;
            }


            //check for a capsule
            CapsuleCollider coll = obj.GetComponent<CapsuleCollider>();
            if (coll != null)
            {
                //make a capsule and set our properties
                CapsuleCollider capsule = target.gameObject.AddComponent<CapsuleCollider>();
                capsule.center = coll.center;
                capsule.height = coll.height;
                capsule.radius = coll.radius;
                capsule.direction = coll.direction;
            }

            //check for a box
            BoxCollider box = obj.GetComponent<BoxCollider>();
            if (box != null)
            {
                //add a box collider
                BoxCollider bc = target.gameObject.AddComponent<BoxCollider>();
                bc.center = box.center;
                bc.size = box.size;
            }

            //check for a join
            CharacterJoint joint = obj.GetComponent<CharacterJoint>();
            // A joint can only link to a body whose bone was visited earlier in the depth-first
            // walk, because parents come before children. Otherwise connectedBody stays unset.
            if (joint != null)
            {
                //add a character joint with the properties set from the original
                CharacterJoint j = target.gameObject.AddComponent<CharacterJoint>();
                j.anchor = joint.anchor;
                j.connectedAnchor = joint.connectedAnchor;
                j.axis = joint.axis;
                j.swingAxis = joint.swingAxis;


                //if we have a connected body
                if (joint.connectedBody != null)
                {
                    //find the name of the connected body
                    string jointName = joint.connectedBody.name;
                    //if the body map has an entry for this game object
                    if (bodyMap.ContainsKey(jointName))
                    {
                        //connect the original joint to the new body map entry
                        j.connectedBody = bodyMap[jointName];
                    }
                }
            }
        }

        //now for each child transform
        int itemCount = target.childCount;
        // Children are visited after the parent, so a parent's rigidbody is always in bodyMap
        // before its children's joints look for it.
        for (int i = 0; i < itemCount;i++ )
        {
            //get the transform
            Transform child = target.GetChild(i);
            //and try to apply to it
            ApplyToTransform(child, map, bodyMap);
        }
    }

    //make a mapping from transform name to gameobject
    void MakeMap(Transform target, Dictionary<string,GameObject> map)
    {
        //store the gameObject in the list mapped to our transform name
        map[target.name] = target.gameObject;

        //for all child transforms
        int itemCount = target.childCount;
        for (int i = 0; i < itemCount; i++)
        {
            //get the child transform
            Transform child = target.GetChild(i);
            //make our map from the child
            MakeMap(child, map);
        }
    }
}
