/*
 * Forwards usage and ad statistics to the Usage object of Ubase.UBase.Instance and adds no logic
 * of its own. Callers record events through the shared Instance, then call send.
 */
using UnityEngine;

public class StatisticsManager
{
    public static StatisticsManager _instance;

    public static StatisticsManager Instance
    {
        get
        {
            // Created lazily on first access. _instance is public, so outside code can also
            // replace or clear it, and a null makes the next read create a new one.
            if (_instance == null)
            {
                _instance = new StatisticsManager();
            }

            return _instance;
        }

    }

    public void record(string path)
    {        
        Ubase.UBase.Instance.Usage.record(path);
    }

    /// <summary>
    /// Same forwarding as the single-argument overload, with a value passed along with the path.
    /// </summary>
    public void record(string path, string value)
    {        
        Ubase.UBase.Instance.Usage.record(path, value);
    }

    //展示的统计
    public void recordADShown(int adID)
    {        
        Ubase.UBase.Instance.Usage.recordADShown(adID);
    }

    //点击的统计
    public void recordADClick(int adID)
    {        
        Ubase.UBase.Instance.Usage.recordADClick(adID);        
    }

    //关闭的统计
    public void recordADClose(int adID)
    {        
        Ubase.UBase.Instance.Usage.recordADClose(adID);
    }

    //请求的失败
    public void recordADLoadFailed(int adID)
    {        
        Ubase.UBase.Instance.Usage.recordADLoadFail(adID);        
    }
    
    //展示的失败
    public void recordADShownFailed(int adID)
    {        
        Ubase.UBase.Instance.Usage.recordADLoadFail(adID);        
    }

    public void send()
    {
        // Does nothing itself beyond calling Usage.send.
        Ubase.UBase.Instance.Usage.send();        
    }
}
