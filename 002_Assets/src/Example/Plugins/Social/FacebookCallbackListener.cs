/*
 * Relays a plugin's post-upload callbacks to C# delegates. Start keeps the object alive across
 * scene loads and disables it, and in the Editor it finishes at once. onSendBodyData turns
 * "sent/total" text into a progress fraction. onFinish queues the first result and re-enables the
 * object, and the next Update delivers that result and destroys the GameObject.
 */
using UnityEngine;
using System;

public class FacebookCallbackListener : MonoBehaviour 
{
    public delegate void OnPostFinishEventCallback(string errorDescription);
    private OnPostFinishEventCallback mOnPostFinishEventCallback;
    public OnPostFinishEventCallback onPostFinishEventCallback
    {
        set { mOnPostFinishEventCallback = value; }
    }

    public delegate void OnUpdateProgressEventCallback(float progress);
    private OnUpdateProgressEventCallback mOnUpdateProgressEventCallback;
    public OnUpdateProgressEventCallback onUpdateProgressEventCallback
    {
        set { mOnUpdateProgressEventCallback = value; }
    }

    /// <summary>
    /// Null means no result yet, while an empty string stands for a finish with no error.
    /// </summary>
    private string mQueuedMessage = null;
    
    void Start()
    {
        //Keep the event receiving GameObject alive, until it receive the sent message.
        DontDestroyOnLoad(this);
        
        //Pause MonoBehaviour
        this.enabled = false;
        
        if (Application.isEditor)
        {
            onFinish("* Application.isEditor *");
        }
    }
    
    void Update()
    {
        if (mQueuedMessage != null)
        {
            // The empty success marker is turned back into null before it reaches the caller.
            mOnPostFinishEventCallback(string.IsNullOrEmpty(mQueuedMessage) ? null : mQueuedMessage);
            GameObject.Destroy(this.gameObject); //Destroy the event receiving GameObject after the event has been captured.
        }
    }

    private void onSendBodyData(string progressExpression)
    {
        if (mOnUpdateProgressEventCallback != null)
        {
            // For example, "512/2048" gives 512 / 2048 = 0.25.
            string[] progress = progressExpression.Split("/"[0]);
            if (progress.Length == 2)
                mOnUpdateProgressEventCallback((float)float.Parse(progress[0]) / int.Parse(progress[1]));
            else
                Debug.LogError("* plugin callback error *");
        }
    }
    
    private void onFinish(string errorDescription)
    {
        // Re-enabling lets Update deliver the result on a later frame, not inside this call.
        this.enabled = true;
        
        // Only the first finish is kept, and later calls are ignored.
        if (mQueuedMessage == null)
        {
            mQueuedMessage = string.IsNullOrEmpty(errorDescription) ? string.Empty : errorDescription;
        }
    }
}
