/*
 * Polls a web page every 50 seconds from Update and sets InternetStatus to whether a non-empty
 * reply came back. GetHtmlFromUri makes a blocking request and returns up to its first 80
 * characters. It returns an empty string on any exception or on a status outside 200–298.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Net;

public class CheckInternet : MonoBehaviour {
    float timer;
    public bool InternetStatus; // if InternetStatus == true => connect , false => disconnect 

    public string GetHtmlFromUri(string resource)
    {
        string html = string.Empty;
        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
        try
        {
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            {
                if ((int)resp.StatusCode >= 200 && (int)resp.StatusCode < 299)
                {
                    using (StreamReader sr = new StreamReader(resp.GetResponseStream()))
                    {
                        // A single Read fills at most 80 characters, but all 80 slots are
                        // appended, so unfilled ones stay as '\0' characters.
                        char[] cs = new char[80];
                        sr.Read(cs, 0, cs.Length);
                        foreach (char ch in cs)
                        {
                            html += ch;
                        }
                    }
                }
            }
        }
        catch
        {
            return "";
        }
        return html;
    }

    // Use this for initialization
    void Start () {
      

    }
	
	// Update is called once per frame
	void Update () {
       timer-=Time.deltaTime;
        // timer starts at 0, so the first check runs on the first frame.
        if(timer<0){
            timer=50;
            string htmlCode = GetHtmlFromUri("http://google.com");
            if (htmlCode == "")
            {
                // No connect internetStatus = false , connect internetStatus = true
                InternetStatus = false;

            }
            else if (!htmlCode.Contains("schema.org/WebPage"))
            {
                InternetStatus = true;
            }
            else
            {
                InternetStatus = true;
            }
        }
    }
}
