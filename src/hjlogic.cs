/*
 * Controls one Spine-animated object that the player lights by touching it. Start adds it to the
 * game singleton's count and listens for animation events. A player trigger while m_gameState is 1
 * calls lit(), which switches it to its fire state, reports the change through updateHjData(-1),
 * plays sounds and raises the gravity of heroes flagged chageSpeed.
 */
using UnityEngine;

public class hjlogic : MonoBehaviour {
	// Use this for initialization
	void Start () {
        skeletonAnimation.state.Event += HandleEvent;
        if (game.m_instance)
        {
            game.m_instance.m_hjCount++;
            game.m_instance.updateHjData(0);
            // Keeps m_maxHjCount at least the running count, for example count 3 with max 2 raises
            // max to 3.
            if (game.m_instance.m_hjCount >= game.m_instance.m_maxHjCount)
            {
                game.m_instance.m_maxHjCount = game.m_instance.m_hjCount;
            }
        }
        this.transform.name = "huoju";
	}
    public SkeletonAnimation skeletonAnimation;
    public GameObject m_linkEnemy;
    [SpineAnimation("", "skeletonAnimation")]
    public string stand_Name = "2";
    [SpineAnimation("", "skeletonAnimation")]
    public string fire_Name = "1";

	// Update is called once per frame
	void Update () {
	
	}
    void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // Only an event whose name equals stand_Name switches the skeleton to the fire_Name
        // animation; other events are ignored.
        if (e.Data.Name == stand_Name)
        {
            skeletonAnimation.AnimationName = fire_Name;
            return;
        }
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "player" && game.m_instance.m_gameState == 1)
        {
            lit();
        }
    }
    [HideInInspector]
    public bool islit;
    public void lit()
    {
        // Disabling the collider stops further OnTriggerEnter calls, so a player touch lights it
        // only once.
        GetComponent<BoxCollider>().enabled = false;
        islit = true;
        if (transform.FindChild("fire"))
        {
            transform.FindChild("fire").gameObject.SetActive(true);
        }
        skeletonAnimation.AnimationName = fire_Name;
        if (game.m_instance)
        {
            game.m_instance.updateHjData(-1);
        }
        audionlogic.m_instance.PlaySound(1);
        audionlogic.m_instance.PlayMusic_fire(2);
        foreach (GameObject hero in game.m_instance.m_dict_hero.Values)
        {
            if (hero.GetComponent<playerController>().chageSpeed)
            {
                // Adds 3 and then floors the result at 13: gravity 8 becomes 13, and gravity 12
                // becomes 15.
                hero.GetComponent<playerController>().gravity+=3;
                hero.GetComponent<playerController>().gravity = Mathf.Max(13,hero.GetComponent<playerController>().gravity);          
            }
        }
    }
}
