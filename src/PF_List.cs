/// <summary>
/// Parses a semicolon-separated string into a list of items, dropping empty entries, and rebuilds
/// the string from that list. The list is only handed out after the string has been set at least
/// once; before that a warning is logged and null is returned.
/// </summary>
public class PF_List {

	private bool initialized = false;
	private string items_string = null;
	System.Collections.Generic.List < string > 	Items_list = new System.Collections.Generic.List<string>();

	public PF_List(){}

	public string Items_string{
		get{
			string result = string.Empty;
			foreach (string item in Items_list) {
				// Each item gets a trailing ';', so "a","b" gives "a;b;".
				result += item + ";";
			}
			return result;
		}
	    set {
	        items_string = value;
            FillItemListFromItemString();
        }
	}

	void FillItemListFromItemString(){
		Items_list.Clear ();
		string[] itms = items_string.Split (';');
		foreach (string i in itms){
			// This drops the empty piece left by a trailing or doubled ';', so "a;;b;" gives two
			// items.
			if (i != string.Empty)
				Items_list.Add (i);
		}
		initialized = true;
	}

	public System.Collections.Generic.List<string> GetItems_List(){
		// This returns the stored list itself, so caller edits change what Items_string returns.
		if (initialized)
			return Items_list;
		else {
			UnityEngine.Debug.LogWarning ("PF_ListParser: ItemList not initialized! Please first provide string from Playfab service then you can request List!");
			return null;
		}
	}

}
