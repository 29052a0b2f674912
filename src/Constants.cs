public class Constants {
	
	public enum TOWNS{
		WOODBRIDGE = 1,
		BRICKTOWN,
		GIRDERVILLE,
		METROPOLIS
	}
	
	/// <summary>
	/// Contracts of each town, indexed by (int)TOWNS-1
	/// </summary>
	public static int[] TOTAL_CONTRACTS = {5, 10, 10, 10};
	
	/// <summary>
	/// Price of each explosive, indexed by (int)ExplosiveScript.EXPLOSIVES_TYPE-1
	/// </summary>
	public static int[] EXPLOSIVE_COST = {100, 250, 500, 1000, 2500, 5000};
}
