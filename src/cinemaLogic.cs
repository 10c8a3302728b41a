/*
 * On a collider tagged "player" entering, disables its own trigger so it fires once, and loads
 * cinema m_cinemaId unless it is already saved as played.
 */
using UnityEngine;

public class cinemaLogic : MonoBehaviour {

	public int m_cinemaId = 0;
	public bool m_doubleHero = false;
    public int m_effid = 0;
	

	void Start () {

	}
	
	void Update () {
	
	}


	public void OnTriggerEnter(Collider other) {
		if(other.tag == "player"){
			
			GetComponent<BoxCollider>().enabled = false;

			if(!Utils.m_instance.m_saveCinmaState[m_cinemaId]){
				game.m_instance.hideUi(true);
				game.m_instance.m_moveSpeed = 0;
				Utils.m_instance.loadCinema(m_cinemaId);
			}
		}
	}

}
