/*
 * Shuffles a list in place using Unity's Random and returns the same list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;


public static class UtilLists {

	public static IList ShuffleList(IList list)
	{
		// Fisher-Yates shuffle - http://en.wikipedia.org/wiki/Fisher%E2%80%93Yates_shuffle
		for( var i = 0; i < list.Count; i++ ) {
			var temp = list[i];
			// Random.Range with ints excludes the max, so the swap index lies in [i, Count-1].
			var randomIndex = Random.Range(i, list.Count);
			list[i] = list[randomIndex];
			list[randomIndex] = temp;
		}
		return list;
	}

}
