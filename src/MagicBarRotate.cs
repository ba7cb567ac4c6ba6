/*
 * Idly spins the model about its local Y axis and the world Y axis at 50 degrees a second each.
 * While a finger that touched the WeaponTouch collider stays down, it instead turns around world Y
 * by the horizontal drag, scaled by frame time and 1000.
 */
using UnityEngine;

public class MagicBarRotate : MHGameObject {
	
	private float axisX;
	private float mSpeed;
	
	public Camera camera;
	
	private bool isPress;
	
	// Use this for initialization
	void Start () {
		mSpeed=1000;
		isPress = false;
	}
	
	
	// Update is called once per frame
	void Update () {
		if(camera == null){
			return;
		}
		
		if(Input.touchCount > 0){
			Ray ray = camera.ScreenPointToRay(Input.GetTouch(0).position);
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit)){
				if(hit.transform.gameObject.name.Equals("WeaponTouch")){
					isPress = true;		
				}
			}	
			
		}
		
		if(Input.touchCount == 0){
			isPress = false;	
		}
		
		if(isPress){
			
			axisX=Input.GetAxis("Mouse X")*Time.deltaTime*mSpeed;
			
			transform.Rotate(new Vector3(0,axisX,0),Space.World);
		}else{
			
			transform.Rotate(0,Time.deltaTime*50,0,Space.Self);
			transform.Rotate(0,Time.deltaTime*50,0,Space.World);
		}
		
	}

}
