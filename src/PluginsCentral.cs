/*
 * Keeps one persistent instance across scene loads; any later copy destroys itself in Awake.
 */
using UnityEngine;

public class PluginsCentral : MonoBehaviour
{
    public static PluginsCentral instance;

    #region Unity_Functions

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }
    }

    #endregion
}
