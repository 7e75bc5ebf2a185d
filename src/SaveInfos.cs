/*
 * Checks a contact form as the user types, colouring each field and its label with the good or
 * wrong colour. The submit button is enabled only when the email matches the pattern and the name
 * is not blank. Submitting builds an escaped query string with the current language code and a
 * consent flag, passes it to the database singleton if present, stores the raw values in
 * PlayerPrefs and switches to the next panel. Skipping switches panels without saving.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using I2.Loc;

public class SaveInfos: MonoBehaviour
{
 // Save then trigger the webservice
 [SerializeField]
 private InputField contactName;
 [SerializeField]
 private InputField contactTel;
 [SerializeField]
 private InputField contactMail;
 [SerializeField]
 private Toggle contactCheckBox;

 [SerializeField]
 private GameObject actualPanel;
 [SerializeField]
 private GameObject nextPanel;

 [SerializeField]
 private Color wrongRegex;
 [SerializeField]
 private Color goodRegex;

 public GameObject tEmail, tName, tPhone;
 public Button btnValidate;

 private string cName;
 private string cTel;
 private string cMail;
 private string cLangues;
 private bool cOk;

 private bool validateMail;
 private bool validatePhone;
 private bool validateName;

 #region Function

 void Start()
 {
  validateMail = false;
  // The button starts disabled until both the email and name checks pass.
  btnValidate.interactable = validateMail;
 }

 void SaveContactInfos()
 {
  // Each value is URL-escaped so that spaces, & or = cannot break the query string built below.
  cName = WWW.EscapeURL(contactName.text);
  cTel = WWW.EscapeURL(contactTel.text);
  cMail = WWW.EscapeURL(contactMail.text);
  cOk = contactCheckBox.isOn;
  cLangues = WWW.EscapeURL(LocalizationManager.CurrentLanguageCode);

  // The consent toggle is sent as 1 or 0.
  int contactAllowed = (cOk)?1:0;

  string content = "&querytype=User&name=" + cName
   + "&telephone=" + cTel
   + "&email=" + cMail
   + "&localisationID=" + cLangues
   + "&contactAllowed=" + contactAllowed;

  if(DataBase.Instance)
  {
   DataBase.Instance.CheckInternet(content);
  }

  // PlayerPrefs keeps the unescaped text, so later reads get exactly what the user typed.
  PlayerPrefs.SetString("CustomerName", contactName.text);
  PlayerPrefs.SetString("CustomerTel", contactTel.text);
  PlayerPrefs.SetString("CustomerMail", contactMail.text);
  PlayerPrefs.SetInt("DisplayInfo", 1);
 }

 // Check regex each time something is edited in the field
 public void CheckEmail(InputField email)
 {
  Regex rgx = new Regex(@"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z", RegexOptions.IgnoreCase);
  Match isValid = rgx.Match(email.text);
  // The submit button needs both validateMail and validateName.
  validateMail = isValid.Success;

  tEmail.gameObject.GetComponent<Text>().color = (validateMail) ? goodRegex : wrongRegex;
  email.textComponent.color = (validateMail) ? goodRegex : wrongRegex;
  btnValidate.interactable = validateMail && validateName;
 }
 public void CheckPhone(InputField iPhone)
 {
  // Text made only of whitespace counts as empty. The button state set below depends only on the
  // email and name flags.
  validatePhone = iPhone.text.Trim() != string.Empty;
  iPhone.textComponent.color = (validatePhone) ? goodRegex : wrongRegex;
  tPhone.gameObject.GetComponent<Text>().color = (validatePhone) ? goodRegex : wrongRegex;
  btnValidate.interactable = validateMail && validateName;
 }
 public void CheckName(InputField iName)
 {
  validateName = iName.text.Trim() != string.Empty;
  iName.textComponent.color = (validateName) ? goodRegex : wrongRegex;
  tName.gameObject.GetComponent<Text>().color = (validateName) ? goodRegex : wrongRegex;
  btnValidate.interactable = validateMail && validateName;
 }

 // Trigger save func and switch panel
 public void CheckInfos()
 {


  // Checks the same flags as the button; on failure it only recolours the labels of the failing
  // fields.
  if(validateMail && validateName)
  {
   SaveContactInfos();
   nextPanel.SetActive(true);
   actualPanel.SetActive(false);
  }

  else
  {
   if(!validateMail)
    tEmail.gameObject.GetComponent<Text>().color = wrongRegex;
   if(!validateName)
    tName.gameObject.GetComponent<Text>().color = wrongRegex;
  }
 }



 /// <summary>
 /// Skip the infos page
 /// </summary>
 public void SkipRegistration()
 {
  nextPanel.SetActive(true);
  actualPanel.SetActive(false);
 }


 #endregion
}
