using UnityEngine;

public class CustomString : MonoBehaviour {
	/// <summary>
	/// Adds the carriage returns.
	/// </summary>
	/// <returns>The carriage returns.</returns>
	/// <param name="original">Original.</param>
	/// <param name="lineLength">chars per line; may go over if it would otherwise cut a word.</param>
	public static string AddCarriageReturns(string original, int lineLength) {
		string final = original;

		if (final.Length > lineLength && final.IndexOf(" ", 1) > 0) {		// a text with no space to break at stays whole
			int count = 0;
			int lastSpace = 0;
			bool done = false;
			
			while (!done) {
				lastSpace+=1;	// always need to pass at least one to avoid infinite loop
				lastSpace = final.IndexOf(" ", lastSpace);		// set variable to index of next space
				int nextSpace = final.IndexOf(" ", lastSpace + 1);		// -1 when no space follows
				done = (nextSpace > lineLength - 1 || nextSpace < 0);	//check if extra space goes beyond line, or none is left
				count += 1;
				if (count > 50) {	// just in case
					Debug.Log ("loop broken: achievement text");
					break;
				}
			}
		
			final = final.Insert(lastSpace + 1, "\n");		// from start of last checked word
			final = final.Remove(lastSpace + 2) + AddCarriageReturns(final.Substring(lastSpace + 2), lineLength);	// then break the rest the same way
		}
		
		return final;
	}
	
	/// <summary>
	/// Drops toTrim.Length characters without checking that original starts with toTrim.
	/// </summary>
	public static string TrimStart (string original, string toTrim) {
		return original.Remove(0, toTrim.Length);
	}
}
