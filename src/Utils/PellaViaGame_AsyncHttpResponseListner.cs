using UnityEngine;

namespace Utils
{
    /// <summary>
    /// Receives a download's reports (sent to the object by name, as a Java plug-in sends them) and
    /// hands them to the abstract handlers. The message of each report is its values joined by '|'.
    /// </summary>
    public abstract class PellaViaGame_AsyncHttpResponseListner : MonoBehaviour
    {
        public abstract void onStartAbstract();
        public abstract void onProgressAbstract(long currentSize, long totalSize);
        public abstract void onSuccessAbstract(string statusCode, string filePath, string msg);
        public abstract void onFailureAbstract(string statusCode, string msg);
        public abstract void onFinishAbstract();
        public abstract void onRetryAbstract();

        public void onStart(string msg)
        {
            onStartAbstract();
        }

        /// <summary>"current|total", in bytes.</summary>
        public void onProgress(string msg)
        {
            string[] v = msg.Split('|');
            onProgressAbstract(long.Parse(v[0]), long.Parse(v[1]));
        }

        /// <summary>"statusCode|filePath|msg".</summary>
        public void onSuccess(string msg)
        {
            string[] v = msg.Split('|');
            onSuccessAbstract(v[0], v[1], v[2]);
        }

        /// <summary>"statusCode|msg".</summary>
        public void onFailure(string msg)
        {
            string[] v = msg.Split('|');
            onFailureAbstract(v[0], v[1]);
        }

        public void onFinish(string msg)
        {
            onFinishAbstract();
        }
    }
}
