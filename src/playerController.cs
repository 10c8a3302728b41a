using UnityEngine;

/// <summary>
/// Each hero's script: walks at the game's move speed and falls under gravity through its
/// CharacterController, turns round when its heroLRPhyLogic reports a contact, and sets an ice platform
/// going when it touches one. It stands still while the game is paused, in a cutscene or not played.
/// </summary>
public class playerController : MonoBehaviour {

	public Transform graphicsRoot;
	public bool chageSpeed = false;
	public float gravity = 10f;

	CharacterController controller;
	heroLRPhyLogic phyLogic;
	Vector2 velocity = Vector2.zero;
	int dir = 1;
	bool m_touching = false;

	void Awake()
	{
		controller = GetComponent<CharacterController>();
		phyLogic = GetComponentInChildren<heroLRPhyLogic>();
	}

	void Update () {
		if(game.m_instance.m_pause || Utils.m_instance.m_cinemaState || game.m_instance.m_gameState != 1)
		{
			return;
		}

		// Turns once for each new contact, not again while the contact lasts.
		if(phyLogic.isCollisionEnter && !m_touching)
		{
			dir = -dir;
			graphicsRoot.localRotation = Quaternion.Euler(0, dir > 0 ? 0 : 180, 0);
		}
		m_touching = phyLogic.isCollisionEnter;

		velocity.x = dir * game.m_instance.m_moveSpeed;
		velocity.y -= gravity * Time.deltaTime;
		controller.Move(new Vector3(velocity.x, velocity.y, 0) * Time.deltaTime);
	}

	public void OnTriggerEnter(Collider other)
	{
		phyrectLogic ice = other.GetComponent<phyrectLogic>();
		if(ice && !ice.m_showBompAction)
		{
			ice.showBomp(other.gameObject.layer);
		}
	}
}
