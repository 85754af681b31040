// WMI 的替身 (stand-in)，不是微软的 System.Management。
// 本机没有 WMI：设备信息取自程序旁的纯文本文件 wmi.txt，每行一条 "类名.属性名=值"，
// 例如 Win32_DiskDrive.Model=... 、Win32_BaseBoard.SerialNumber=...；类名不区分大小写。
// 文件中有的类各有一个实例，没有的类没有实例。只实现 wfMachineCode 调用的成员。
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    /// <summary>
    /// 按类路径取实例
    /// </summary>
    public class ManagementClass : IDisposable
    {
        private string m_strClassName;

        public ManagementClass(string path)
        {
            m_strClassName = path.Substring(path.LastIndexOf(':') + 1);
        }

        public ManagementObjectCollection GetInstances()
        {
            return new ManagementObjectCollection(m_strClassName);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// 按查询语句 ("select ... from 类名") 取实例
    /// </summary>
    public class ManagementObjectSearcher : IDisposable
    {
        private string m_strClassName;

        public ManagementObjectSearcher(string queryString)
        {
            m_strClassName = Regex.Match(queryString, @"\bfrom\s+(\w+)", RegexOptions.IgnoreCase).Groups[1].Value;
        }

        public ManagementObjectCollection Get()
        {
            return new ManagementObjectCollection(m_strClassName);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// 实例集合：文件中有该类时为一个实例，否则为空
    /// </summary>
    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private List<ManagementObject> m_objects = new List<ManagementObject>();

        internal ManagementObjectCollection(string p_strClassName)
        {
            string strFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wmi.txt");
            if (!File.Exists(strFileName))
            {
                return;
            }

            Dictionary<string, object> properties = new Dictionary<string, object>();
            foreach (string strLine in File.ReadAllLines(strFileName))
            {
                int intSign = strLine.IndexOf('=');
                int intDot = strLine.IndexOf('.');
                if (intDot > 0 && intSign > intDot
                    && string.Equals(strLine.Substring(0, intDot).Trim(), p_strClassName, StringComparison.OrdinalIgnoreCase))
                {
                    properties[strLine.Substring(intDot + 1, intSign - intDot - 1).Trim()] = strLine.Substring(intSign + 1);
                }
            }
            if (properties.Count > 0)
            {
                m_objects.Add(new ManagementObject(properties));
            }
        }

        public IEnumerator GetEnumerator()
        {
            return m_objects.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// 一个实例
    /// </summary>
    public class ManagementObject
    {
        private PropertyDataCollection m_properties;

        internal ManagementObject(Dictionary<string, object> p_properties)
        {
            m_properties = new PropertyDataCollection(p_properties);
        }

        public object this[string propertyName]
        {
            get
            {
                return m_properties[propertyName].Value;
            }
        }

        public PropertyDataCollection Properties
        {
            get
            {
                return m_properties;
            }
        }
    }

    /// <summary>
    /// 实例的属性集合，属性名不区分大小写
    /// </summary>
    public class PropertyDataCollection
    {
        private Dictionary<string, object> m_properties;

        internal PropertyDataCollection(Dictionary<string, object> p_properties)
        {
            m_properties = new Dictionary<string, object>(p_properties, StringComparer.OrdinalIgnoreCase);
        }

        public PropertyData this[string propertyName]
        {
            get
            {
                object value;
                m_properties.TryGetValue(propertyName, out value);
                return new PropertyData(value);
            }
        }
    }

    /// <summary>
    /// 一个属性的值
    /// </summary>
    public class PropertyData
    {
        private object m_value;

        internal PropertyData(object p_value)
        {
            m_value = p_value;
        }

        public object Value
        {
            get
            {
                return m_value;
            }
        }
    }
}
