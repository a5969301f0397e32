/*
 * Saves the SysConfig held by Main to an XML file and loads it back, except when isAndroid is set
 * (its default), in which case every method returns at once. Child elements of the Settings root
 * are matched by name to SysConfig's public properties through reflection. CreateSetXmlFile writes
 * one element per writable property from the current values. The two save methods copy current
 * values into existing elements, either all of them or one named element. LoadSetFrmXml parses the
 * elements back, handling only string, int and bool properties. The file path joins
 * ConfigXMLLocalPath and ConfigFileName with a backslash.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using UnityEngine;
public class GameData : MonoBehaviour {
    /// <summary>
    /// Defaults to true, so the XML methods do nothing unless this is cleared.
    /// </summary>
    public bool isAndroid = true;
    /// <summary>
    /// 系统配置相关
    /// </summary>
    public SysConfig m_sysConfig{
        get{
            return Main.getInstance().sysConfig;
        }
    }

    /// <summary>
    /// 保存某个属性
    /// </summary>
    /// <param name="propertyName"></param>
    public void SaveSetToXml(string propertyName)
    {
        
        if (isAndroid)
        {
            return;
        }
        try
		{
			string xmlFilePath = string.Format("{0}\\{1}", SysConfig.ConfigXMLLocalPath,SysConfig.ConfigFileName);
	
			// A missing file is first created from current values and fully saved by the nested
			// call, then reloaded below to write the named property.
			if (!File.Exists(xmlFilePath))
			{
				CreateSetXmlFile();
				SaveSetToXml();
			}

			XmlDocument xmlDoc = new XmlDocument();
			// Clearing the resolver means Load resolves no external DTDs or entities.
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(xmlFilePath);
			XmlNode setNode = xmlDoc.SelectSingleNode("Settings");

			Type t = typeof(SysConfig);
			PropertyInfo[] ps = t.GetProperties();

			foreach (XmlNode element in setNode.ChildNodes)
			{
				foreach (PropertyInfo propertyInfo in ps)
				{
					// Only the element whose name matches both a property and propertyName is
					// written. An unknown name changes nothing, but the file is still saved.
					if(propertyInfo.Name == element.Name && propertyName == element.Name )
					{
						object value = propertyInfo.GetValue(m_sysConfig, null);
						// A null property value makes ToString throw. Any exception here lands in
						// the empty catch before Save runs, so the file is not rewritten.
						setNode[propertyInfo.Name].InnerText = value.ToString();
					}
				}
			}
			xmlDoc.Save(xmlFilePath);
		}
		catch (Exception)
		{
		}
    }

	/// <summary>
	/// 保存到Xml文件 
	/// </summary>
	public void SaveSetToXml()
	{
        if (isAndroid)
        {
            return;
        }
		try
		{
			string xmlFilePath = string.Format("{0}\\{1}", SysConfig.ConfigXMLLocalPath,SysConfig.ConfigFileName);
	
			if (!File.Exists(xmlFilePath))
			{
				CreateSetXmlFile();
				SaveSetToXml();
			}

			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(xmlFilePath);
			XmlNode setNode = xmlDoc.SelectSingleNode("Settings");

			Type t = typeof(SysConfig);
			PropertyInfo[] ps = t.GetProperties();

			foreach (XmlNode element in setNode.ChildNodes)
			{
				foreach (PropertyInfo propertyInfo in ps)
				{
					if(propertyInfo.Name == element.Name)
					{
						object value = propertyInfo.GetValue(m_sysConfig, null);
						setNode[propertyInfo.Name].InnerText = value.ToString();
					}
				}
			}
			xmlDoc.Save(xmlFilePath);
		}
		catch (Exception)
		{
		}
	}



	/// <summary>
	/// 从Xml文件中读取系统配置
	/// </summary>
	public void LoadSetFrmXml()
	{
        if (isAndroid)
        {
            return;
        }
		string xmlFilePath = string.Format("{0}\\{1}", SysConfig.ConfigXMLLocalPath, SysConfig.ConfigFileName);

		// Unlike the save methods, loading has no try/catch, so a malformed file or an unparsable
		// value throws to the caller.
		if (!File.Exists(xmlFilePath))
		{
			CreateSetXmlFile();
		}

		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.Load(xmlFilePath);
		XmlNode setNode = xmlDoc.SelectSingleNode("Settings");

		Type t = typeof(SysConfig);
		PropertyInfo[] ps = t.GetProperties();

		foreach (XmlNode element in setNode.ChildNodes)
		{
			foreach (PropertyInfo propertyInfo in ps)
			{
				// Read-only properties are skipped and never set from the file.
				if (!propertyInfo.CanWrite)
					continue;

				if (propertyInfo.Name == element.Name)
				{
					// Types are matched by CLR type name, so properties of other types, such as
					// float, keep their in-memory value.
					if (propertyInfo.PropertyType.Name=="String")
					{
						propertyInfo.SetValue(m_sysConfig, element.InnerText, null);
					}

					else if (propertyInfo.PropertyType.Name == "Int32")
					{
						int value = Convert.ToInt32(element.InnerText);

						propertyInfo.SetValue(m_sysConfig, value, null);
					}

					else if (propertyInfo.PropertyType.Name == "Boolean")
					{
						// Convert.ToBoolean accepts the "True"/"False" text that bool.ToString
						// wrote when the file was created or saved.
						bool value = Convert.ToBoolean(element.InnerText);

						propertyInfo.SetValue(m_sysConfig, value, null);
					}
				}
			}
		}
	}
	/// <summary>
	/// 创建配置Xml文件
	/// </summary>
	public void CreateSetXmlFile()
	{
        if (isAndroid)
        {
            return;
        }
		string xmlFilePath = string.Format("{0}\\{1}", SysConfig.ConfigXMLLocalPath,SysConfig.ConfigFileName);

		// An existing file is never overwritten here. Updating values is left to SaveSetToXml.
		if (File.Exists(xmlFilePath))
			return;

		XmlDocument xmlDoc = new XmlDocument();
		// XmlDocument.Save writes the file in the encoding this declaration names.
		XmlDeclaration xmlDec = xmlDoc.CreateXmlDeclaration("1.0", "GB2312", null);
		xmlDoc.AppendChild(xmlDec);
	
		XmlElement eleSetting = xmlDoc.CreateElement("Settings");
		xmlDoc.AppendChild(eleSetting);

		Type t = typeof(SysConfig);
		PropertyInfo[] ps = t.GetProperties();

		foreach (PropertyInfo propertyInfo in ps)
		{
			// Only writable properties get an element, which matches what LoadSetFrmXml can set
			// back.
			if (propertyInfo.CanWrite)
			{
				object value = propertyInfo.GetValue(m_sysConfig, null);
				XmlNode element = xmlDoc.CreateElement(propertyInfo.Name);

				element.InnerText = value.ToString();

				eleSetting.AppendChild(element);
			}
		}

		xmlDoc.Save(xmlFilePath);
    }
}
