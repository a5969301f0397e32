/*
 * Player settings kept as int properties backed by PlayerPrefs: each getter rereads its key and
 * each setter writes it at once. The class is also set up for XML serialization under a Settings
 * root and can raise PropertyChanged. Three static properties give the XML file name and folder.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.ComponentModel;

[Serializable]
[XmlRoot("Settings")]
public class SysConfig : INotifyPropertyChanged {
    public event PropertyChangedEventHandler PropertyChanged;
    protected void OnProperChanged(string propertyName)
    {
        // With no subscriber, the change is saved through SaveSetToXml instead of raised, so a
        // call either notifies or saves, never both.
        if (PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        else
        {
            Main.getInstance().gameData.SaveSetToXml(propertyName);
        }
    }

    private int m_curSeasonId;
    public int curSeasonId
    {
		get { 
			// Assigning through the property runs the setter, which stores the value in the field
			// and writes it back to PlayerPrefs before it is returned. highestScore works the same
			// way; the other getters assign the field directly.
			curSeasonId=PlayerPrefs.GetInt ("curSeasonId");
			return m_curSeasonId; 
		}
        set { 
			m_curSeasonId = value;
			PlayerPrefs.SetInt("curSeasonId",m_curSeasonId);
		}
    }
    private int m_highestScore;
    public int highestScore
    {
		get { 
			highestScore=PlayerPrefs.GetInt ("highestScore");
			return m_highestScore; 
		}
        set { 
			m_highestScore = value;
			PlayerPrefs.SetInt("highestScore",m_highestScore);
		}
    }

    private int m_GuideStep;
    public int GuideStep
    {
		get { 
			m_GuideStep=PlayerPrefs.GetInt ("GuideStep");
			return m_GuideStep; 
		}
		set { 
			m_GuideStep = value;
			PlayerPrefs.SetInt("GuideStep",m_GuideStep);
		}
    }

	private int m_RANK=2;
    public int RANK
    {
		get { 
			// The getter overwrites the field from PlayerPrefs, so a first read does not return
			// the initializer of 2. GetInt gives 0 for a missing key, and the same holds for the
			// initializers of 1 below.
			m_RANK=PlayerPrefs.GetInt ("RANK");
			return m_RANK; 
		}
		set { 
			m_RANK = value;
			PlayerPrefs.SetInt("RANK",m_RANK);
		}
    }

	private int m_isBgOn=1;
    public int isBgOn
    {
		get { 
			m_isBgOn=PlayerPrefs.GetInt ("isBgOn");
			return m_isBgOn; 
		}
		set { 
			m_isBgOn = value;
			PlayerPrefs.SetInt("isBgOn",m_isBgOn);
		}
    }

	private int m_isEffectSoundOn=1;
    public int isEffectSoundOn
    {
		get { 
			m_isEffectSoundOn=PlayerPrefs.GetInt ("isEffectSoundOn");
			return m_isEffectSoundOn; 
		}
		set { 
			m_isEffectSoundOn = value;
			PlayerPrefs.SetInt("isEffectSoundOn",m_isEffectSoundOn);
		}
    }

	private int m_isEffectOn=1;
    public int isEffectOn
    {
		get { 
			m_isEffectOn=PlayerPrefs.GetInt ("isEffectOn");
			return m_isEffectOn; 
		}
		set { 
			m_isEffectOn = value;
			PlayerPrefs.SetInt("isEffectOn",m_isEffectOn);
		}
    }

    /// <summary>
    /// Only the file name; GameData joins it to the folder ConfigXMLLocalPath, which is RootPath.
    /// </summary>
    public static string ConfigFileName
    {
        get { return "castleWar.xml"; }
    }   

    public static string ConfigXMLLocalPath
    {
        get
        {
            return string.Format("{0}", RootPath);
        }
    }

    public static string RootPath
    {
        get
        {
            return string.Empty;
        }
    }


}
