/*
 * Configures an obstacle piece at start: cloth pieces show their extra cloth at random; other
 * pieces, outside desert levels, randomly show neither, one or both of two tree pieces.
 */
using UnityEngine;

[System.Serializable]
public class TreeSlider : MonoBehaviour
{
	public int ObsticaleChoice;
	public bool TreeSlide;
	public GameObject TreeSlide02, TreeSlide03;

	public bool FavelaCloth;
	public GameObject FavelaCloth02;
	public GameManager Manager;
	public bool DesertLevelTrue;
		
	public virtual void  Start ()
	{
		DesertLevelTrue = false;

		// Only non-cloth pieces need the GameManager, which is looked up only when unassigned.
		if (!FavelaCloth) {
			if(Manager == null)
			Manager = (GameManager)FindObjectOfType(typeof(GameManager));
			
			if(Manager.DesertLevel)
				DesertLevelTrue = true;
			
			if(!DesertLevelTrue)
			TreeSlideObsticale ();
		}else if (FavelaCloth) {
			FavelaCloth02.SetActive(false);
			FavelaClothSpawn();
		}
	}
	
	public virtual void  FavelaClothSpawn ()
	{
		
		// The cloth appears when the roll exceeds 0.4, about 60% of the time.
		if (!(Random.value <= 0.4f)) {
			FavelaCloth02.SetActive(true);
		}
	}

	public virtual void  TreeSlideObsticale ()
	{
		TreeSlide02.SetActive (false);
		TreeSlide03.SetActive (false);
		
		// Integer Random.Range excludes its maximum, giving 1 to 4; choice 4 keeps both off.
		ObsticaleChoice = Random.Range (1, 5);
		
		if (ObsticaleChoice == 1) {
			
			TreeSlide02.SetActive (true);
			TreeSlide03.SetActive (false);
		}

		if (ObsticaleChoice == 2) {
			
			TreeSlide02.SetActive (false);
			TreeSlide03.SetActive (true);
		}
		
		if (ObsticaleChoice == 3) {
			
			TreeSlide02.SetActive (true);
			TreeSlide03.SetActive (true);
		}

		if (ObsticaleChoice == 4) {
			
			TreeSlide02.SetActive (false);
			TreeSlide03.SetActive (false);
		}
	}
}
