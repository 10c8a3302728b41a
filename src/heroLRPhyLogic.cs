/*
 * Tracks which camera world the hero is in and whether it overlaps trigger volumes with any of
 * four tags. Each frame, Update moves the hero between two layers and depths. The trigger
 * callbacks set isCollisionEnter and remember the collider, and LateUpdate clears the flag once
 * that collider's BoxCollider is disabled.
 */
using UnityEngine;

public class heroLRPhyLogic : MonoBehaviour {

    public bool isCollisionEnter;
    bool m_isInSecondWorld;
    float zOrder;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    if(game.m_instance == null)
            return;
        // The hero's world position is projected through m_cam1Canmera into screen space and
        // tested with isInSecondCam; the hero counts as in the second world only if this passes
        // and m_showSecondWorld is also set.
        if (game.m_instance.isInSecondCam(game.m_instance.m_cam1Canmera.WorldToScreenPoint(transform.position), 0) && game.m_instance.m_showSecondWorld)
        {
            zOrder = -5;
            gameObject.layer = data.layerId_heroTag2;
            m_isInSecondWorld = true;
        }
        else
        {
            zOrder = 0;
            gameObject.layer = data.layerId_heroTag1;
            m_isInSecondWorld = false;
        }
        // Only z is rewritten, to -5 in the second world or 0 otherwise, and x and y are kept.
        transform.position = new Vector3(transform.position.x,transform.position.y,zOrder);
	}

    Collider curOther;
    void LateUpdate()
    {
        // Clears the contact flag when the last remembered collider's BoxCollider has been
        // disabled, without waiting for OnTriggerExit.
        if (isCollisionEnter && curOther && curOther.GetComponent<BoxCollider>() && !curOther.GetComponent<BoxCollider>().enabled)
        {
            isCollisionEnter = false;
        }
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "phyrect" || other.tag == "phyrect_shu" || other.tag == "jg" || other.tag == "xiepo")
        {
            isCollisionEnter = true;
            curOther = other;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        // Leaving any tagged trigger clears the flag even if another tagged trigger still
        // overlaps; OnTriggerStay sets it again on a later physics step.
        if (other.tag == "phyrect" || other.tag == "phyrect_shu" || other.tag == "jg" || other.tag == "xiepo")
        {
            isCollisionEnter = false;
        }
    }

    public void OnTriggerStay(Collider other)
    {
        if (other.tag == "phyrect" || other.tag == "phyrect_shu" || other.tag == "jg" || other.tag == "xiepo")
        {
            isCollisionEnter = true;
            curOther = other;
        }
    }

    public void OnCollisionEnter(Collision collisionInfo)
    {
    }

    public void OnCollisionExit(Collision collisionInfo)
    {
    }
    public void OnCollisionStay(Collision collisionInfo)
    {
    }
}
