/*
 * Action that repositions a UITable, falling back to a UITable on this object.
 */
using UnityEngine;

public class ActionRepositionTable : IAction {


	public UITable table;


	public override void Do () {

		if(table == null){
			table = GetComponent<UITable>();
		}

		table.Reposition();
	}

}
