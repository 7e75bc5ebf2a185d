/*
 * Sends a quote request. It first notifies the database singleton and generates a product code. It
 * then builds a URL-escaped query string from the customer, build-type and land fields, plus the
 * stored user ID and the language code. When the analytics manager exists, it reports the active
 * house's choices to it. The query is passed to the database's CheckInternet only when the
 * database instance is present.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class SaveQuotes : MonoBehaviour
{
 //To use save when player validate quote
 [SerializeField]
 private InputField firstName;
 [SerializeField]
 private InputField lastName;
 [SerializeField]
 private InputField adress;
 [SerializeField]
 private InputField postCode;
 [SerializeField]
 private InputField city;
 [SerializeField]
 private InputField phoneNumber;
 [SerializeField]
 private InputField email;
 [SerializeField]
 private Dropdown buildType;
 [SerializeField]
 private InputField other;
 [SerializeField]
 private InputField landAdress;
 [SerializeField]
 private InputField landPostCode;
 [SerializeField]
 private InputField landCity;

 #region Function

 public void SendQuote()
 {
  DataBase.Instance.SendQuote(true);

  string productCode = QuoteCode.Instance.GenerateCode();

  Debug.Log(productCode);

  //data base connexion
  string t_userID = PlayerPrefs.GetInt("UserID").ToString();

  // Every field is escaped separately, so the & and = separators between parameters stay intact.
  string content = "&querytype=Quote&userID=" + WWW.EscapeURL(t_userID)
   + "&name=" + WWW.EscapeURL(lastName.text)
   + "&telephone=" + WWW.EscapeURL(phoneNumber.text)
   + "&email=" + WWW.EscapeURL(email.text)
   + "&productRequestCode=" + WWW.EscapeURL(productCode)
   + "&surname=" + WWW.EscapeURL(firstName.text)
   + "&streetAddress=" + WWW.EscapeURL(adress.text)
   + "&postCode=" + WWW.EscapeURL(postCode.text)
   + "&City=" + WWW.EscapeURL(city.text)
   + "&wantToBuild=" + WWW.EscapeURL(buildType.captionText.text)
   + "&other=" + WWW.EscapeURL(other.text)
   + "&addressTerrain=" + WWW.EscapeURL(landAdress.text)
   + "&postCodeTerrain=" + WWW.EscapeURL(landPostCode.text)
   + "&cityTerrain=" + WWW.EscapeURL(landCity.text)
   + "&localisationID="+ WWW.EscapeURL(LocalizationManager.CurrentLanguageCode);

  if (GAManager.Instance)
  {
   // Gathers the active house's name and kitchen position, plus the chosen attic, bathroom, bricks
   // and frame names, for the analytics hit.
   string t_Model = HouseManager.Instance.ActiveHouse.HouseName;
   int t_Counter = HouseManager.Instance.ActiveHouse.ActiveKitchenPos;

   string t_Attic = HouseManager.Instance.GA_AtticName;
   string t_Bathroom = HouseManager.Instance.GA_BathroomName;
   string t_Bricks = HouseManager.Instance.GA_BricksName;
   string t_Frame = HouseManager.Instance.GA_FrameName;

   GAManager.Instance.SendHit(5, t_Model, t_Bricks,t_Frame,t_Attic,t_Bathroom, t_Counter);
  }

  if(DataBase.Instance)
  {
   DataBase.Instance.CheckInternet(content);
  }
 }

 #endregion
}
