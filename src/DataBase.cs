using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Collections.Generic;
using System.Net;

/// <summary>
/// Checks connectivity and sends quote and e-mail queries to the backend. Queries that cannot be
/// sent are appended to a file in persistentDataPath and replayed on the next successful check.
/// </summary>
public class DataBase : MonoBehaviour
{
    private string HtmlText = null;
    private bool isConnected = false;
    private bool AskNewQuote = false;

    [Tooltip("URL to ping for internet connection check")]
    [SerializeField]
    private string urlToPing = "http://www.quotes-server.example/db/ping.php";
    [Tooltip("PHP script to call for query to DB")]
    [SerializeField]
    private string urlToDB = "http://www.quotes-server.example/db/Query.php";
    [Tooltip("Control check string in ping.php - internet_check")]
    [SerializeField]
    private string htmlCheck = "internet_check";

    /// <summary>
    /// Added to every query URL as the token parameter.
    /// </summary>
    private string token = "YOUR_API_TOKEN";
    private string queryResult;
    private string path;
    private float maxTimeToWait = 2f;
    private string logFileName = "telmedex.dat";
    private bool finishLoading = false;

    [Header("Quote references")]
    [SerializeField]
    private GameObject quoteSendPanel;
    [SerializeField]
    private GameObject quoteSendError;
    [SerializeField]
    private GameObject quotePanel;

    [Header("Email references")]
    [SerializeField]
    private GameObject mailError;
    [SerializeField]
    private GameObject mailSuccess;
    [SerializeField]
    private GameObject mailPanel;
    [SerializeField]
    private GameObject sendButonPanel;

    private bool needSendQuote = false;

    public void SendQuote(bool sending)
    {
        needSendQuote = sending;
    }

    public static DataBase Instance;

    /// <summary>
    /// The first instance wins; any later duplicate removes its component.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
            Instance = this;
        else
            Destroy(this);
    }

    private void Start()
    {
        // Save and Load use path, so it is set whatever the first check.
        path =  Application.persistentDataPath + "/";

        if (MainManager.InternetFirstCheck)
        {
            isConnected = false;

            HtmlText = null;

            Debug.Log("First check : " + MainManager.InternetFirstCheck);

            finishLoading = false;

            CheckInternet();
        }
    }

    string infoToSend = null;

    /// <summary>
    /// In seconds: a repeated quote request inside this window shows the success panel instead of
    /// the form.
    /// </summary>
    public float ConcurrentSentThreshold = 60;
    float LastQuoteSentTime = -1;

    public void RequestQuote()
    {
        var internetConnected = Instance.CheckInternetSync();

        if (internetConnected)
        {
            mailError.SetActive(false);

            // LastQuoteSentTime starts at -1, so no request counts as already sent until a query
            // succeeds.
            var alreadySent = LastQuoteSentTime > 0 ? Time.time - LastQuoteSentTime < ConcurrentSentThreshold : false;

            mailSuccess.SetActive(alreadySent);
            mailPanel.SetActive(!alreadySent);

            if (!alreadySent)
            {
                GAManager.Instance.SendHit(4);
            }
        }
        else
        {

            mailSuccess.SetActive(false);
            mailError.SetActive(true);
            mailPanel.SetActive(false);
        }
    }

    public void CheckInternetAgain(bool recheck)
    {
        MainManager.InternetFirstCheck = recheck;
    }

    /// <summary>
    /// Blocks the calling frame until the request returns or fails, at most maxTimeToWait seconds.
    /// Any non-empty body counts as connected; the check string is not compared here.
    /// </summary>
    public bool CheckInternetSync()
    {
        Debug.Log("Check Internet Syncronously");

        string html = null;

        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(urlToPing);
        req.Timeout = (int)(maxTimeToWait * 1000);

        try
        {
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            {
                bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;

                if (isSuccess)
                {
                    using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
                    {
                        int nbOfChars = 100;
                        char[] charBuffer = new char[nbOfChars];
                        // Only the first 100 characters are read. Unfilled slots stay '\0', so
                        // html ends up 100 characters long whenever the status is 2xx.
                        reader.Read(charBuffer, 0, charBuffer.Length);

                        //We use a for loop to add every buffer to our string
                        for (int i = 0; i < charBuffer.Length; i++)
                        {
                            html = html + charBuffer[i];
                        }
                    }
                }

            }
        }
        catch (WebException e)
        {
            Debug.Log("Web exception throw when reading HTTPWebRequest response witth errror" + e.ToString());
            //No internet, so we cant reach the server and a web exception is thrown
        }

        if ((html != null) && (html != string.Empty))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The ping coroutine is started before ProceedQuery, which then waits up to maxTimeToWait
    /// seconds for isConnected to become true.
    /// </summary>
    public void CheckInternet(string toSend = null)
    {
        bool testConnection = false;
        isConnected = false;
       
        StartCoroutine(GetHtmlFromUri((done) =>
        {
            
            // Test html request
            if (HtmlText == null)
            {
                testConnection = false;
                // An empty reply shows the error only during a quote send, the first check or a
                // new quote request.
                if (needSendQuote || MainManager.InternetFirstCheck || AskNewQuote )
                {
                    quoteSendError.SetActive(true);
                }
                
                Debug.Log("Html check is return null");
            }
            else if(!HtmlText.Contains(htmlCheck))
            {
                if (needSendQuote)
                {
                    quoteSendError.SetActive(true);
                }
                testConnection = false; 
                Debug.Log("Html check not contain return string control");
            }
            else
            {
                testConnection = true;
               
                Debug.Log("Connection is true");
            }

            isConnected = testConnection;
        }));

        infoToSend = toSend;
        StartCoroutine("ProceedQuery");
    }

    public void AskQuoteButon(bool ButonAskNewQuote)
    {
        AskNewQuote = ButonAskNewQuote;
    }

    /// <summary>
    /// Runs once per CheckInternet call. A failed wait also turns off InternetFirstCheck so Start
    /// does not check again.
    /// </summary>
    IEnumerator ProceedQuery()
    {

        float timer = 0;
        bool connFailed = false;
        while (!isConnected && !connFailed)
        {
            timer += Time.deltaTime;
            if (timer > maxTimeToWait)
            {
                connFailed = true;
                MainManager.InternetFirstCheck = false;
            }

            yield return null;
        }
        if (connFailed)
        {
            if (AskNewQuote)
            {
                if (mailPanel)
                {
                    mailPanel.SetActive(false);
                }
                if (mailError)
                {
                    mailError.SetActive(true);
                }
                Debug.Log("Asked a quote but no internet");
                AskNewQuote = false;
            }
        }
        // Internet is checked, so peek if there's something in log
        if (isConnected)
        {
            // Once the log is flagged, it is replayed, and the current query is sent as well.
            if (PlayerPrefs.HasKey("telmedexlog") && PlayerPrefs.GetInt("telmedexlog")==1)
            {
                Load();
            }
            if (infoToSend != null)
            {
                Query q = new Query(urlToDB + "?token=" + token + infoToSend);
                StartCoroutine("SendQuery", q);
            }
        }
        else if (!isConnected && infoToSend != null)
        {
            Query q = new Query(urlToDB + "?token=" + token + infoToSend);
            Debug.Log("Go in save");
            Save(q);
        }

        yield return null;
    }

    /// <summary>
    /// The request runs synchronously before the first yield, at most maxTimeToWait seconds. The
    /// callback is then called with true for a non-empty body and always called again with false,
    /// so listeners must rely on HtmlText rather than the flag.
    /// </summary>
    public IEnumerator GetHtmlFromUri(Action<bool> action)
    {
        string html = null;

        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(urlToPing);
        req.Timeout = (int)(maxTimeToWait * 1000);

        try
        {
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            {
                bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;

                if (isSuccess)
                {
                    using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
                    {
                        int nbOfChars = 100;
                        char[] charBuffer = new char[nbOfChars];
                        reader.Read(charBuffer, 0, charBuffer.Length);

                        //We use a for loop to add every buffer to our string
                        for (int i = 0; i < charBuffer.Length; i++)
                        {
                            html = html + charBuffer[i];
                        }
                    }
                }
            }
        }
        catch (WebException e)
        {
            Debug.Log("Web exception throw when reading HTTPWebRequest response witth errror" + e.ToString());
            //No internet, so we cant reach the server and a web exception is thrown
        }

        yield return null;

        HtmlText = html;

        if ((HtmlText != null) && (HtmlText != string.Empty))
        {
            action(true);
        }

        action(false);
    }

    IEnumerator SendQuery(Query query)
    {
        WWW getQuery = new WWW(query.Url);

        yield return getQuery;

        queryResult = getQuery.text;

        if (getQuery.error == null)
        {
            if (getQuery != null)
            {
                // Replies have the form "status_value"; only the part before the first underscore
                // is compared.
                string[] parsingEntry = queryResult.Split('_');

                if (parsingEntry[0] == "new user completed") //Check if mail is already on db
                {
                    // Expects a number after the underscore; anything else makes int.Parse throw.
                    PlayerPrefs.SetInt("UserID", int.Parse(parsingEntry[1])); //get the db id from the user
                }
                else if (parsingEntry[0] == "quote completed") //Checks if quote is already created in db
                {
                    if (needSendQuote)
                    {
                        quoteSendPanel.SetActive(true);
                    }
                    LastQuoteSentTime = Time.time;
                }
                else if (parsingEntry[0] == "email success")//Check if the email has been sent properly
                {
                    if (mailPanel)
                    {
                        mailPanel.SetActive(false);
                    }
                    if (mailSuccess) {
                        mailSuccess.SetActive(true);
                    }

                    sendButonPanel.SetActive(false);
                    LastQuoteSentTime = Time.time;
                }
                else if (needSendQuote) //Checks if it is an auto send quote or not
                {
                    quoteSendError.SetActive(true);
                }
                else
                {
                    if (mailPanel)
                    {
                       mailPanel.SetActive(false);
                    }

                    if (mailError)
                    {
                        mailError.SetActive(true);
                    }
                }

                if (quotePanel)
                {
                    quotePanel.SetActive(false);
                }
            }
        }
        else
        {
            Debug.LogWarning("Issue with SendQuery result in DataBase.cs");
            Save(query);
        }

        yield return null;
    }

    /// <summary>
    /// Each URL is appended as one length-prefixed string, so Load can read entries back until the
    /// end of the file.
    /// </summary>
    void Save(Query query)
    {
        FileStream file;

        if (File.Exists(path + logFileName))
        {
            file = File.Open(path + logFileName, FileMode.Append);
        }
        else
        {
            file = File.Create(path + logFileName);
        }

        BinaryWriter writer = new BinaryWriter(file);
        writer.Write(query.Url);
        writer.Close();

        // The PlayerPrefs flag tells ProceedQuery that there is a backlog to replay.
        if (!(PlayerPrefs.HasKey("telmedexlog") && PlayerPrefs.GetInt("telmedexlog") == 1))
        {
            PlayerPrefs.SetInt("telmedexlog", 1) ;
        }


    }

    void Load()
    {
        if (File.Exists(path + logFileName))
        {
            FileStream file = File.Open(path + logFileName, FileMode.Open);
            BinaryReader reader = new BinaryReader(file);

            List<Query> list = new List<Query>();

            // Reads entries until the end of the file; a truncated final entry makes ReadString
            // throw.
            while (file.Position != file.Length)
            {
                Query q = new Query(reader.ReadString());
                list.Add(q);
            }

            reader.Close();

            // The flag and file are cleared before the replay, so another check does not send the
            // same queries again, and queries saved meanwhile or failing in the replay stay logged.
            PlayerPrefs.SetInt("telmedexlog", 0);
            File.Delete(path + logFileName);
            StartCoroutine(LoadToDataBase(list, (done) =>
            {
                finishLoading = true;
                StartCoroutine("ResetFinishLoading");
            }));


        }
    }

    /// <summary>
    /// Sends the queries one after another and ignores their replies; a query whose request fails
    /// is saved to the log again.
    /// </summary>
    IEnumerator LoadToDataBase(List<Query> list, Action<bool> action)
    {
        for (int i = 0; i < list.Count; i++)
        {
            WWW getQuery = new WWW(list[i].Url);

            yield return getQuery;

            if (getQuery.error != null)
            {
                Save(list[i]);
            }

            yield return new WaitForEndOfFrame();
        }

        action(true);
        yield return null;
    }

    IEnumerator ResetFinishLoading()
    {
        // finishLoading stays true for 3 seconds after a replay, then clears.
        yield return new WaitForSeconds(3);
        finishLoading = false;
    }
}
