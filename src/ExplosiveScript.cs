using UnityEngine;

public class ExplosiveScript : MonoBehaviour {
	
	public enum EXPLOSIVES_TYPE{
		DYNAMITE_1STICK = 1,
		DYNAMITE_5STICK,
		C4_CHARGE,
		THERMITE_CHARGE,
		MOAB,
		ANTI_MATER_CHARGE
	}
	
	public EXPLOSIVES_TYPE ExplosiveType;
	
	void OnEnable(){
		Delegate.onDetonatorPressed += onDetonatorPressed;
	}
	
	void OnDisable(){
		Delegate.onDetonatorPressed -= onDetonatorPressed;
	}
	
	/// <summary>
	/// 1 stick breaks wood only, 5 sticks up to brick, C4 up to girder, thermite and above everything
	/// </summary>
	public static bool canDestroyMaterial(MaterialScript.MATERIAL_TYPE material, EXPLOSIVES_TYPE explosive){
		if(explosive >= EXPLOSIVES_TYPE.THERMITE_CHARGE){
			return true;
		}
		return (int)material <= (int)explosive;
	}
	
	void onDetonatorPressed(){
		SoundManager.Instance.PlayExplosionSoundEffectFor(ExplosiveType);
		Destroy(transform.parent.gameObject);
		Destroy(gameObject);
	}
}
