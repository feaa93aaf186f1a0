using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The game account form: the ID and password fields, the rows only a new account fills, and the
/// password check (8 to 16 letters and digits).
/// </summary>
public class CheckInputForm : common_Controller
{
	public UILabel inputIdLabel;
	public UILabel inputPasswordLabel;
	public GameObject accountTable;

	/// <summary>
	/// Shows the rows of a new account (false for a sign-in).
	/// </summary>
	public void SetAccountTable(bool in_active)
	{
		accountTable.SetActive(in_active);
	}

	/// <summary>
	/// True when the password may be used; otherwise an error window says why.
	/// </summary>
	public bool CheckPasswordLabelOK()
	{
		if (!Regex.IsMatch(inputPasswordLabel.text, "^[0-9A-Za-z]{8,16}$"))
		{
			popErrorWindow("パスワードは半角英数字8～16文字で入力してください。");
			return false;
		}
		return true;
	}
}
