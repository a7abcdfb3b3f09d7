/*
 * Swipe paging for the app grid. While the pointer is held, the grid follows the drag. On release,
 * a drag of at least half of ourWidth moves one screen, staying within 0 to screenQuantity-1, and
 * the grid tweens to -ourWidth×screen. The static moved flag tells cells that a drag happened.
 */
using UnityEngine;

public class ui_movement : MonoBehaviour {
	public static bool moved = false;
	public float tweenTime=1;
	public int ourWidth=600;
	private float startPos;
	private int ourScreen;
	private float difference;
	private GameObject move;
	private int xPos=1;
	private int prom=1;

	void Start () {
		// This reads the static grid assigned in ui_OurGameManager.Awake.
		move=ui_OurGameManager.grid.gameObject;
	}

	public void Update() {
		if (Input.GetMouseButtonDown (0)) {
			startPos = Input.mousePosition.x;
			difference = 0;
		} else if (Input.GetMouseButton (0)) {
			moved = false;
			difference = startPos - Input.mousePosition.x;
			// On screen 2 with ourWidth 600, dragging left by 100 puts the grid at -(100+1200) =
			// -1300.
			float posX=ourWidth*ourScreen;
			move.transform.localPosition=new Vector3((difference+posX)*(-1),move.transform.localPosition.y,move.transform.localPosition.z);
	
		} else if (Input.GetMouseButtonUp (0)) {
			int maxscreen=ui_OurGameManager.screenQuantity-1;
			xPos=ourWidth/2;
			// With ourWidth 600, a drag of 300 or more advances one screen. On the last screen the
			// page stays and the grid snaps back.
			if(difference>=xPos){
				prom=ourScreen;
				if(ourScreen+1>maxscreen){
				}else{
					ourScreen+=1;
				ui_OurGameManager.UpdateScrollIndicator(ourScreen);
				}
			}else if(difference<=-xPos){
				prom=ourScreen;
				if(ourScreen-1<0){
				}else{
					ourScreen-=1;
				ui_OurGameManager.UpdateScrollIndicator(ourScreen);
				}
				
			}
			
			int posX=ourWidth*ourScreen;
			Vector3 vect=new Vector3(posX*(-1),move.transform.localPosition.y,move.transform.localPosition.z);
			TweenPosition.Begin(move, tweenTime, vect);
			
			// Any horizontal difference between press and release counts as a swipe, so the cell
			// under the pointer ignores the click.
			if(Input.mousePosition.x!=startPos){
				moved=true;
			}
			
			if(ui_OurGameManager.screenQuantity==1){
			return;			
			}
		}		
	}
}
