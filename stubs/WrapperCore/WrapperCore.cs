// Replacement for the Wolfram|Alpha client library WrapperCore, with only the members the site calls.
// It sends the query to the service at the appSetting WolframAlphaUrl (here stubs/wolfram_alpha.py)
// and reads the queryresult XML that comes back.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace WrapperCore
{
    public class WolframAlphaQuery
    {
        public string Query { get; set; }
        public string APIKey { get; set; }
    }

    public class QueryResult
    {
        public bool Error { get; set; }
        public int NumberOfPods { get; set; }
        public List<Pod> Pods { get; set; }
    }

    public class Pod
    {
        public string Title { get; set; }
        public List<SubPod> SubPods { get; set; }
    }

    public class SubPod
    {
        public string PodText { get; set; }
        public PodImage PodImage { get; set; }
    }

    public class PodImage
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public Uri Location { get; set; }
        public string HoverText { get; set; }
    }

    public class WolframAlphaEngine
    {
        private readonly string appId;

        public WolframAlphaEngine(string appId)
        {
            this.appId = appId;
        }

        public QueryResult QueryResult { get; private set; }

        // query.Query comes URL-encoded already.
        public string GetStringRequest(WolframAlphaQuery query)
        {
            return ConfigurationManager.AppSettings["WolframAlphaUrl"] + "?input=" + query.Query + "&appid=" + Uri.EscapeDataString(appId);
        }

        public void GetWolframAlphaQueryResult(string url)
        {
            QueryResult = null;
            XElement result;
            try
            {
                using (var client = new WebClient())
                    result = XElement.Parse(client.DownloadString(url));
            }
            catch (WebException)
            {
                return;
            }
            QueryResult = new QueryResult
            {
                Error = (bool)result.Attribute("error"),
                NumberOfPods = (int)result.Attribute("numpods"),
                Pods = result.Elements("pod").Select(pod => new Pod
                {
                    Title = (string)pod.Attribute("title"),
                    SubPods = pod.Elements("subpod").Select(subpod =>
                    {
                        var img = subpod.Element("img");
                        return new SubPod
                        {
                            PodText = (string)subpod.Element("plaintext"),
                            PodImage = new PodImage
                            {
                                Width = (int)img.Attribute("width"),
                                Height = (int)img.Attribute("height"),
                                Location = new Uri((string)img.Attribute("src")),
                                HoverText = (string)img.Attribute("alt")
                            }
                        };
                    }).ToList()
                }).ToList()
            };
        }
    }
}
