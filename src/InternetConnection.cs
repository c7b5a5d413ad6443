using UnityEngine;
using System.Net;
using System.IO;

public class InternetConnection : MonoBehaviour {
	
	public static bool isActive = false;

	void Awake(){
		// The request waits for its answer, so it runs on a pool thread and the scene goes on;
		// isActive stays false until it is known.
		System.Threading.ThreadPool.QueueUserWorkItem(delegate {
			// Treated as online only when the response is 2xx and its first 80 characters contain
			// "schema.org/WebPage". Any exception or non-2xx status yields an empty string and counts
			// as offline.
			string html = GetHtmlFromUri ("http://google.com");
			if (html == string.Empty) {
				isActive = false;
			} else if (!html.Contains ("schema.org/WebPage")) {
				isActive = false;
			} else {
				isActive = true;
			}

			Debug.Log ("InternetConnection: " + isActive);
		});
	}

	public string GetHtmlFromUri(string resource) {
		string html = string.Empty;
		HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);

		try {
			using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse()) {
				bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
				if (isSuccess) {
					using (StreamReader sr = new StreamReader(resp.GetResponseStream())) {
						//We are limiting the array to 80 so we don't have
						//to parse the entire html document feel free to 
						//adjust (probably stay under 300)
						char[] cs = new char[80];
						// Read may return fewer than 80 chars; unread slots stay '\0' and are
						// still appended.
						sr.Read(cs, 0, cs.Length);
						foreach (char ch in cs) {
							html += ch;
						}
					}
				}
			}
		} catch {
			return string.Empty;
		}
		return html;
	}
}
