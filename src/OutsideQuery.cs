/*
 * Validates and submits a contact form. Each Check method, wired to one input field, colours that
 * field and its label with goodRegex or wrongRegex, stores a validity flag, then sets the send
 * button's interactable state from CheckFormValidity. SendMail URL-escapes the four fields into a
 * query fragment and hands it to DataBase; the sent popup or the error popup shows depending on
 * whether a DataBase instance exists.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Text.RegularExpressions;

public class OutsideQuery : MonoBehaviour 
{
	private string cName, cMail, cPhone, message;
	[SerializeField]
	private InputField contactName;
	[SerializeField]
	private InputField contactMail;
	[SerializeField]
	private InputField contactPhone;
	[SerializeField]
	private InputField contactMessage;
	[SerializeField]
	private Color wrongRegex;
	[SerializeField]
	private Color goodRegex;

	public bool PhoneAndMail = true;

	// root to change
	public GameObject tEmail, tName, tPhone, tMessage;
	public Button btnSend;

	private bool validMail;
	private bool validName;
	private bool validTel;
	private bool validMessage;

	[SerializeField]
	private GameObject sendPopup;
	[SerializeField]
	private GameObject errorPopup;

	[SerializeField]
	public static bool checkForInternetMail = false;

	public void CallURL(string urlToCall)
	{
		Application.OpenURL (urlToCall);
	}

	public void CheckEmail(InputField email)
	{
		// check valid
		Regex r = new Regex(@"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z", RegexOptions.IgnoreCase);
		// Matching ignores case, and the \A and \Z anchors make the whole entry match the address
		// pattern, so text with a leading or trailing space fails.
		Match m = r.Match(email.text);
		if(m.Success)
		{
			email.textComponent.color = goodRegex;
			tEmail.gameObject.GetComponent<Text>().color = goodRegex;
			validMail = true;
		}
		else
		{
			email.textComponent.color = wrongRegex;
			tEmail.gameObject.GetComponent<Text>().color = wrongRegex;
			validMail = false;
		}

		if(btnSend)
		{
			btnSend.interactable = CheckFormValidity();
		}
	}

	public void CheckName(InputField iName)
	{
		// Name, phone and message need only one non-whitespace character; an entry of just spaces
		// trims to empty and is marked invalid.
		if(iName.text.Trim() == string.Empty)
		{
			iName.textComponent.color = wrongRegex;
			tName.gameObject.GetComponent<Text>().color = wrongRegex;
			validName = false;
		}
		else
		{
			iName.textComponent.color = goodRegex;
			tName.gameObject.GetComponent<Text>().color = goodRegex;
			validName = true;
		}

		if(btnSend)
		{
			btnSend.interactable = CheckFormValidity();
		}
	}

	public void CheckTel(InputField iTel)
	{
		if(iTel.text.Trim() == string.Empty)
		{
			iTel.textComponent.color = wrongRegex;
			tPhone.gameObject.GetComponent<Text>().color = wrongRegex;
			validTel = false;
		}
		else
		{
			iTel.textComponent.color = goodRegex;
			tPhone.gameObject.GetComponent<Text>().color = goodRegex;
			validTel = true;
		}

		if(btnSend)
		{
			btnSend.interactable = CheckFormValidity();
		}
	}

	public void CheckMessage(InputField iMessage)
	{
		if(iMessage.text.Trim() == string.Empty)
		{
			iMessage.textComponent.color = wrongRegex;
			tMessage.gameObject.GetComponent<Text>().color = wrongRegex;
			validMessage = false;
		}
		else
		{
			iMessage.textComponent.color = goodRegex;
			tMessage.gameObject.GetComponent<Text>().color = goodRegex;
			validMessage = true;
		}

		if(btnSend)
		{
			btnSend.interactable = CheckFormValidity();
		}
	}

	/// <summary>
	/// A field counts toward validity only when its InputField is assigned, so an unassigned field
	/// never blocks sending.
	/// </summary>
	public bool CheckFormValidity()
	{
		// if no contact person, invalid
		if(contactName)
		{
			if(!validName)
			{
				return false;
			}
		}

		// if customer chose "mail and phone"
		if(PhoneAndMail)
		{
			// phone
			if(contactPhone)
			{
				if(!validTel)
				{
					return false;
				}
			}
			// mail
			if(contactMail)
			{
				if(!validMail)
				{
					return false;
				}
			}
		}
		// customer must chose either "mail or phone", no empty fileld allowed
		else
		{
			// phone
			if(contactPhone)
			{
				// fiels Mail & field Phone both false, return false
				if(!validTel && contactMail && !validMail)
				{
					// With PhoneAndMail off, the form fails here only when both phone and mail
					// fields exist and neither is valid; for example, a valid phone with an empty
					// mail passes.
					return false;
				}
				// else do nothing
			}
		}

		// message
		if(contactMessage)
		{
			if(!validMessage)
			{
				return false;
			}
		}
		return true;
	}

	public void SendMail()
	{
		cName = WWW.EscapeURL (contactName.text);
		cMail = WWW.EscapeURL (contactMail.text);
		cPhone = WWW.EscapeURL (contactPhone.text);
		message = WWW.EscapeURL (contactMessage.text);

		// The fragment begins with '&' so it can be appended to an existing query string;
		// EscapeURL on each value keeps an '&' or '=' typed in a message from splitting it into
		// extra parameters.
		string uri = "&querytype=Mail&name="+cName+"&telephone="+cPhone+"&email="+cMail+"&message="+message;

		if(DataBase.Instance)
		{
			DataBase.Instance.AskQuoteButon(true);
			DataBase.Instance.CheckInternet(uri);

			sendPopup.SetActive (true);
		}
		else
		{
			errorPopup.SetActive(true);
		}
	}
}
