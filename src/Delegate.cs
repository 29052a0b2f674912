/// <summary>
/// Events of the detonator: the materials get loose before the explosives blow
/// </summary>
public class Delegate {
	
	public delegate void DetonatorAction();
	
	public static event DetonatorAction beforeDetonatorPressed;
	public static event DetonatorAction onDetonatorPressed;
	
	public static void DetonatorPressed(){
		if(beforeDetonatorPressed != null){
			beforeDetonatorPressed();
		}
		if(onDetonatorPressed != null){
			onDetonatorPressed();
		}
	}
}
