using System.Xml;
using System.IO;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;

public class XmlManager : MonoBehaviour {

    public static XmlManager Instance;//创建实例

    public Dictionary<string, LevelInfo> levelInfoDict = new Dictionary<string, LevelInfo>();

    private string xmlString = "";

    void Awake()
    {
        if(Instance == null)
        {
            Instance = this;

            DontDestroyOnLoad(gameObject);//跨场景不销毁
        }
        else if(Instance != this)
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start ()
    {
        loadXmlInApplication();
    }
	
	//添加关卡信息，根节点下添加子节点
	public void AddXml(string levelName,int stateInfo,int priceInfo)
    {

        bool canAdd = true;

        string filePath = Application.persistentDataPath + "/LevelInfo.xml";

        #if !UNITY_EDITOR

            Debug.Log("not on UNITY_EDITOR");

        #endif

                if (File.Exists(filePath))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.XmlResolver = null;
                    xmlDoc.Load(filePath);                               //加载读取.XML文件

                    XmlNode xmlRoot = xmlDoc.FirstChild;                               //获取根节点 名字

                    foreach (XmlNode item in xmlRoot.ChildNodes)
                    {
                        if((item.Attributes)[0].Value == levelName)
                        {
                            canAdd = false;
                        }
                    }

                    if (canAdd)
                    {
                        XmlElement xmlSon = xmlDoc.CreateElement("Level");         //添加子级元素
                        xmlSon.SetAttribute("Name", levelName);                   //设置新添加关卡元素的属性

                        XmlElement xmlFirst = xmlDoc.CreateElement("State");           //添加关卡状态子元素
                        xmlFirst.InnerText = stateInfo.ToString();                                 //设置关卡状态子元素的值

                        XmlElement xmlSecond = xmlDoc.CreateElement("Star1");           //添加关卡Star1子元素
                        xmlSecond.InnerText = "0";                                 //设置关卡Star1子元素的值

                        XmlElement xmlThird = xmlDoc.CreateElement("Star2");           //添加关卡Star2子元素
                        xmlThird.InnerText = "0";                                 //设置关卡Star2子元素的值

                        XmlElement xmlFourth = xmlDoc.CreateElement("Star3");           //添加关卡Star3子元素
                        xmlFourth.InnerText = "0";                                //设置关卡Star3子元素的值

                        XmlElement xmlFifth = xmlDoc.CreateElement("Price");           //添加关卡Price子元素
                        xmlFifth.InnerText = priceInfo.ToString();                                //设置关卡Price子元素的值

                        xmlSon.AppendChild(xmlFirst);                                 //把状态子父关系表现在XMLT文本中
                        xmlSon.AppendChild(xmlSecond); 
                        xmlSon.AppendChild(xmlThird);
                        xmlSon.AppendChild(xmlFourth);
                        xmlSon.AppendChild(xmlFifth);
                        xmlRoot.AppendChild(xmlSon);                                  //添加父关系子关系表现到XML文档中
                        xmlDoc.Save(filePath);                                        //保存.XML文件
                        Debug.Log("添加成功！！");
                    }
                }
    }

    //读取XML文件所有信息
    public void LoadXml()
    {
        string persistentDataLoadFile;

        persistentDataLoadFile = Application.persistentDataPath + "/LevelInfo.xml";

        #if !UNITY_EDITOR

        Debug.Log("not on UNITY_EDITOR");

        #endif

        if (File.Exists(persistentDataLoadFile))
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(persistentDataLoadFile);                               //加载读取.XML文件

            XmlNode xmlRoot = xmlDoc.FirstChild;                               //获取根节点 名字

            foreach (XmlNode item in xmlRoot.ChildNodes)
            {
                LevelInfo levelInfo = new LevelInfo();

                levelInfo.name = item.Attributes[0].Value;

                foreach (XmlNode xmlChild in item.ChildNodes)
                {
                    if (xmlChild.Name == "State")
                    {
                        levelInfo.state = int.Parse(xmlChild.InnerText);
                    }

                    if (xmlChild.Name == "Star1")
                    {
                        levelInfo.star1 = int.Parse(xmlChild.InnerText);
                    }
                    else if (xmlChild.Name == "Star2")
                    {
                        levelInfo.star2 = int.Parse(xmlChild.InnerText);
                    }
                    else if (xmlChild.Name == "Star3")
                    {
                        levelInfo.star3 = int.Parse(xmlChild.InnerText);
                    }
                    else if (xmlChild.Name == "Price")
                    {
                        levelInfo.price = int.Parse(xmlChild.InnerText);
                    }
                }

                if (levelInfoDict.ContainsKey(levelInfo.name))
                {
                    levelInfoDict[levelInfo.name] = levelInfo;
                }
                else
                {
                    levelInfoDict.Add(levelInfo.name, levelInfo);
                }
            }

        }
    }

    //StreamingAssets内的文件，不能直接访问，需通过网络工具将其加载解压出来
    IEnumerator LoadXmlFile()
    {
        string fileStreamingAssetsPath = Application.streamingAssetsPath + "/LevelInfo.xml";

        //这里之所以用www主要原因是Android和iphone下加载streamingAssets下的文件会报找不到此文件，而用www则没有这个问题，其他情况可以根据实际情况选择
        WWW www = new WWW(fileStreamingAssetsPath);
        yield return www;

        xmlString = www.text;

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(xmlString);

        string xmlSavePath = Application.persistentDataPath + "/LevelInfo.xml";

        xmlDoc.Save(xmlSavePath);
    }

    //安卓或苹果手机从StreamingAssetsPath路径下拿出XML文件存储到persistentDataPath路径
    public void loadXmlInApplication()
    {
        if (!File.Exists(Application.persistentDataPath + "/LevelInfo.xml"))//如果持久性数据路径persistentDataPath中有这个xml文件，那么久跳过循环，既身为游戏第一打开一次这个函数
        {
            if (Application.platform == RuntimePlatform.Android)  //如果是安卓系统
            {
                StartCoroutine(LoadXmlFile());

                Debug.Log("unity in Android!!!>>>>>>>>>>>");
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)  //如果是苹果操作系统
            {
                Debug.Log("unity in iphone!!!>>>>>>>>>>>");
                string fileStreamingAssetsPath = Application.streamingAssetsPath + "/LevelInfo.xml";

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(fileStreamingAssetsPath);

                string xmlSavePath = Application.persistentDataPath + "/LevelInfo.xml";

                xmlDoc.Save(xmlSavePath);
            }
        }
        else
        {

            AddXml("World5-1", 1, 0);
            AddXml("World5-2", 0, 3);
            AddXml("World5-3", 0, 3);
            AddXml("World5-4", 0, 3);
        }

    }

    //更新XML文件
    public void UpdateXml(string levelName, string infoName, int value)
    {

        string filePath = Application.persistentDataPath + "/LevelInfo.xml";

        #if !UNITY_EDITOR

        Debug.Log("not on UNITY_EDITOR");

        #endif


        if (File.Exists(filePath))
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filePath);                               //加载读取.XML文件

            XmlNode xmlRoot = xmlDoc.FirstChild;                               //获取根节点 名字

            foreach (XmlNode item in xmlRoot.ChildNodes)
            {
                if ((item.Attributes)[0].Value == levelName)
                {
                    foreach (XmlNode xmlChild in item.ChildNodes)
                    {
                        if (xmlChild.Name == infoName)
                        {
                            xmlChild.InnerText = value.ToString();
                        }
                    }
               }
            }

                xmlDoc.Save(filePath);
        }
    }


    //更新XML关卡价格文件
    public void UpdateXmlPrice()
    {

        string filePath = Application.persistentDataPath + "/LevelInfo.xml";

#if !UNITY_EDITOR

        Debug.Log("not on UNITY_EDITOR");

#endif


        if (File.Exists(filePath))
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filePath);                               //加载读取.XML文件

            XmlNode xmlRoot = xmlDoc.FirstChild;                               //获取根节点 名字

            foreach (XmlNode item in xmlRoot.ChildNodes)
            {
                if (((item.Attributes)[0].Value == "World1-2") || ((item.Attributes)[0].Value == "World1-3A") || ((item.Attributes)[0].Value == "World1-5"))
                {
                    foreach (XmlNode xmlChild in item.ChildNodes)
                    {
                        if (xmlChild.Name == "Price")
                        {
                            xmlChild.InnerText = "1";
                        }
                    }
                } else if (((item.Attributes)[0].Value == "World1-3B") || ((item.Attributes)[0].Value == "World1-4") || ((item.Attributes)[0].Value == "World1-Care") ||
                    ((item.Attributes)[0].Value == "World2-2") || ((item.Attributes)[0].Value == "World2-3") || ((item.Attributes)[0].Value == "World2-4") || ((item.Attributes)[0].Value == "World2-5") ||
                    ((item.Attributes)[0].Value == "World3-2"))
                {
                    foreach (XmlNode xmlChild in item.ChildNodes)
                    {
                        if (xmlChild.Name == "Price")
                        {
                            xmlChild.InnerText = "2";
                        }
                    }
                }
            }

            xmlDoc.Save(filePath);
        }
    }

}
