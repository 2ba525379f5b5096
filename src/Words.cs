/// <summary>
/// The game's texts by key.
/// </summary>
public class Words {
	
	//####################################################################
	public static string GetWords(string key){
		switch(key){
			case "timer":
				return "Continue? ";
			default:
				return key;
		}
	}
}
