/*
 * Gives each destructible building block its type, collider depth, friction and tag. The blocks
 * stay still until the pre-detonation event makes them dynamic bodies. These are confined to the
 * 2D plane, and each collision asks SoundManager for a sound. MovableExplosive reads MaterialType
 * to decide whether the chosen explosive can be attached.
 */
using UnityEngine;

public class MaterialScript : MonoBehaviour {
	
	public enum MATERIAL_TYPE{
		/// <summary>
		/// Values start at 1, not 0.
		/// </summary>
		WOOD = 1,
		BRICK = 2,
		GIRDER = 3,
		REINFORCED_STEEL = 4
	}
	
	public MATERIAL_TYPE MaterialType;
	public PhysicMaterial physicsMaterial;
	bool isBlown;
	
	void OnEnable(){
		 Delegate.beforeDetonatorPressed += beforeDetonatorPressed;
	}
	
	void OnDisable(){
		Delegate.beforeDetonatorPressed -= beforeDetonatorPressed;
	}
	
	
	// Use this for initialization
	void Start () {
		isBlown = false;
		GetComponent<SpriteRenderer>().sortingOrder = -1;
		
		gameObject.tag = "Material";
		
		// Forces the box depth to 2 along z so 3D raycasts and collisions reliably hit this flat
		// sprite.
		Vector3 colliderBoxSize = GetComponent<BoxCollider>().size;
		colliderBoxSize.z = 2;
		GetComponent<BoxCollider>().size = colliderBoxSize;
		GetComponent<SpriteRenderer>().sortingLayerID = 0;
		GetComponent<SpriteRenderer>().sortingOrder = 0;
		
		
		// Each block gets its own new low-friction material (0.1 static and dynamic), so blocks
		// slide off one another.
		physicsMaterial = new PhysicMaterial();
		physicsMaterial.dynamicFriction = 0.1f;
		physicsMaterial.staticFriction = 0.1f;
		GetComponent<BoxCollider>().material = physicsMaterial;
		
	}
	
	void beforeDetonatorPressed(){
		// The isBlown flag lets Update's rotation lock run only after the blocks are released.
		isBlown = true;
		rigidbody.isKinematic = false;
		rigidbody.useGravity = true;
		
	
		
	
		
	
		// Freezing z position and x/y rotation keeps falling pieces in the sprite plane, turning
		// only about z.
		rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationY;
		
		
		
		
	
	}

	
	// Update is called once per frame
	void Update () {
		
		if(isBlown){
			// Also clears any x/y tilt each frame after release, keeping only the z angle.
			transform.eulerAngles = new Vector3(0 , 0 , transform.eulerAngles.z );
		}
		
		
		
	}
	
	
	void OnCollisionEnter(Collision col){
		
		// Fires on every contact; SoundManager drops calls less than 0.15 s apart.
		SoundManager.Instance.PlayCollisionSound();
			
	}
}
