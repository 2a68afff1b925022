/*
 * Keeps a Text showing its digits grouped with a localized thousand separator after the preAppend
 * prefix, reformatting whenever the text changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class ThousandSeparator : MonoBehaviour {

	public string preAppend;

	private Text text;
	private string oldAmountString;


	void Awake () {
		text = GetComponent<Text>();
		FormatAmount();
		oldAmountString = text.text;
	}

	void Update () {
		// oldAmountString records the formatted output, so only text set by other code triggers a
		// new format.
		if (!oldAmountString.Equals(text.text)) {
			FormatAmount();
			oldAmountString = text.text;
		}
	}

	void FormatAmount () {
		string amountString = text.text;

		if (!preAppend.Equals(string.Empty)) {
			amountString = amountString.Replace(preAppend, string.Empty);
		}

		amountString = Regex.Replace(amountString, "[^0-9]", string.Empty);

		int separatorsToInsert = (amountString.Length-1)/3;

		string thousandSeparator = Multilenguaje.Instance.GetThousandSeparator();
		for (int i = 0; i < separatorsToInsert; i++) {
			// Each earlier insert lengthens the string by one, hence +i: "1234567" gives 6/3 = 2
			// separators, inserted at 4 then 1, giving 1,234,567.
			amountString = amountString.Insert(amountString.Length - (3*(i+1)+i), thousandSeparator);
		}

		text.text = preAppend + amountString;
	}

	void OnValidate () {
		// text is assigned in Awake, so editor changes before then are not formatted.
		if (text != null) {
			FormatAmount();
		}
	}
	
}
