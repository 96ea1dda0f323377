/*
 * Reads and writes the XML record files by path, guarding each file with its own lock object so
 * that load-change-save sequences on one file do not interleave within the process. CreateExamlXml
 * writes a new document that holds only a root element. SetXmlNode and UpdateXmlNode then load the
 * file, change one element's attributes and text, and save it back, reporting failure as -1
 * instead of throwing. The read methods return the parsed document, the raw text or selected
 * nodes, and give null or "" for a missing file.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System.Xml;

namespace RM.Common.DotNetData
{
    /// <summary>
    /// XML 文件的读写, 主要用于考试/练习记录 (~/Resources/ExamXml/{key}.xml):
    /// 根节点 (如 Exam) 的属性存试卷信息, 子节点 (Quesion / ErrQuesion / Chapte) 的属性存每题信息, 文本存答案。
    /// 同一文件的写操作串行进行。
    /// </summary>
    public class XMLHelper
    {
        /// <summary>
        /// Holds one lock object per full path. Entries are never removed, so the dictionary grows
        /// with the number of distinct files touched.
        /// </summary>
        private static readonly ConcurrentDictionary<string, object> FileLocks = new ConcurrentDictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        private static object LockOf(string path)
        {
            // GetFullPath makes relative and absolute forms of the same file share one lock, and
            // the comparer also ignores case.
            return FileLocks.GetOrAdd(Path.GetFullPath(path), delegate(string key) { return new object(); });
        }

        private static XmlDocument Load(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            return doc;
        }

        private static void Save(XmlDocument doc, string path)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            // UTF8Encoding(false) writes no byte-order mark.
            settings.Encoding = new UTF8Encoding(false);
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(path, settings))
            {
                doc.Save(writer);
            }
        }

        private static void SetAttributes(XmlElement element, Hashtable attributes)
        {
            // A null table leaves the element unchanged.
            if (attributes == null)
            {
                return;
            }
            foreach (DictionaryEntry entry in attributes)
            {
                // Attributes with the same name are overwritten and others are kept;
                // Convert.ToString turns a null value into an empty attribute.
                element.SetAttribute(Convert.ToString(entry.Key), Convert.ToString(entry.Value));
            }
        }

        /// <summary>
        /// 读 XML 文件; 文件不在时返回 null
        /// </summary>
        public static XmlDocument ReadXml(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return null;
            }
            // Within this process, the lock makes a read wait for any write in progress on the
            // same file, so the read does not see a half-saved document.
            lock (LockOf(path))
            {
                return Load(path);
            }
        }

        /// <summary>
        /// XML 文件的全文; 文件不在时返回空串 (调用方据此判断记录是否已建)
        /// </summary>
        public static string GetXmlByRedis(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return "";
            }
            lock (LockOf(path))
            {
                // Read as UTF-8 to match Save, which writes UTF-8.
                return File.ReadAllText(path, Encoding.UTF8);
            }
        }

        /// <summary>
        /// 新建 (或覆盖) XML 文件, 只有根节点, 根节点带给定属性。成功返回 true
        /// </summary>
        /// <param name="path">文件物理路径, 目录不在时建立</param>
        /// <param name="rootName">根节点名, 如 "Exam"</param>
        /// <param name="attributes">根节点属性</param>
        public static bool CreateExamlXml(string path, string rootName, Hashtable attributes)
        {
            try
            {
                // GetDirectoryName is empty for a bare file name; the file then goes into the
                // current directory.
                string dir = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                XmlDocument doc = new XmlDocument();
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
                XmlElement root = doc.CreateElement(rootName);
                SetAttributes(root, attributes);
                doc.AppendChild(root);
                // Only the save is locked, because building the document touches no shared state.
                lock (LockOf(path))
                {
                    Save(doc, path);
                }
                // Any existing file at the path is replaced, child nodes included.
                return true;
            }
            catch (Exception)
            {
                // Any failure, including a rootName that CreateElement rejects, returns false.
                return false;
            }
        }

        /// <summary>
        /// 写一个节点: 按 xpath 找到则改它的属性和文本, 找不到则在根节点下新建 nodeName 节点。
        /// </summary>
        /// <param name="path">XML 文件物理路径 (须已存在)</param>
        /// <param name="nodeName">新建时的节点名</param>
        /// <param name="attributes">要写的属性</param>
        /// <param name="innerText">节点文本 (如答案); null 时不改</param>
        /// <param name="xpath">找已有节点的 XPath</param>
        /// <param name="countXpath">写完后计数用的 XPath (如已答题 "/Exam/Quesion[@answerData!='']")</param>
        /// <returns>countXpath 不为空时返回符合它的节点数, 否则成功返回 1; 失败返回 -1</returns>
        public static int SetXmlNode(string path, string nodeName, Hashtable attributes, string innerText, string xpath, string countXpath)
        {
            // A missing file returns -1, the same as a failure, so callers must create the file
            // first with CreateExamlXml.
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return -1;
            }
            try
            {
                lock (LockOf(path))
                {
                    XmlDocument doc = Load(path);
                    XmlElement root = doc.DocumentElement;
                    if (root == null)
                    {
                        return -1;
                    }
                    // The xpath is evaluated from the root element, though an absolute path such
                    // as "/Exam/Quesion[@id='3']" still starts at the document. A match that is
                    // not an element fails the cast and leads to a new node.
                    XmlElement node = string.IsNullOrEmpty(xpath) ? null : root.SelectSingleNode(xpath) as XmlElement;
                    if (node == null)
                    {
                        // The new node goes last under the root, so a missing entry is appended
                        // rather than inserted in order.
                        node = doc.CreateElement(nodeName);
                        root.AppendChild(node);
                    }
                    SetAttributes(node, attributes);
                    if (innerText != null)
                    {
                        node.InnerText = innerText;
                    }
                    // Saving happens before counting, and the count runs on this same in-memory
                    // document, so it includes this change.
                    Save(doc, path);
                    if (string.IsNullOrEmpty(countXpath))
                    {
                        return 1;
                    }
                    // Example: with countXpath "/Exam/Quesion[@answerData!='']" and three answered
                    // questions after this write, 3 is returned. 0 is also possible, so only -1
                    // means failure.
                    return root.SelectNodes(countXpath).Count;
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 写一个节点 (同 6 个参数的 SetXmlNode, 不计数), 返回 "1" 或失败时 "-1"
        /// </summary>
        public static string SetXmlNode(string path, string nodeName, Hashtable attributes, string innerText, string xpath)
        {
            // The result without a count is 1 or -1, so the string is "1" or "-1".
            return SetXmlNode(path, nodeName, attributes, innerText, xpath, null).ToString();
        }

        /// <summary>
        /// 改 xpath 所指节点的属性; 返回 1, 节点不在返回 0, 失败返回 -1
        /// </summary>
        public static int UpdateXmlNode(string path, string xpath, Hashtable attributes)
        {
            return UpdateXmlNode(path, xpath, attributes, null);
        }

        /// <summary>
        /// 改 xpath 所指节点的属性和文本 (innerText 为 null 时不改文本); 返回 1, 节点不在返回 0, 失败返回 -1
        /// </summary>
        public static int UpdateXmlNode(string path, string xpath, Hashtable attributes, string innerText)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return -1;
            }
            try
            {
                lock (LockOf(path))
                {
                    XmlDocument doc = Load(path);
                    // Unlike SetXmlNode, the xpath is evaluated from the document, and a missing
                    // node is not created.
                    XmlElement node = doc.SelectSingleNode(xpath) as XmlElement;
                    if (node == null)
                    {
                        return 0;
                    }
                    SetAttributes(node, attributes);
                    if (innerText != null)
                    {
                        node.InnerText = innerText;
                    }
                    Save(doc, path);
                    return 1;
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 记录文件的标识: 根节点的 examKey 属性, 没有时取 owner 属性; 文件不在或无法读时返回空串
        /// </summary>
        public static string GetXmlId(string path)
        {
            try
            {
                // ReadXml already returns null for a missing file; the catch turns a parse error
                // into "".
                XmlDocument doc = ReadXml(path);
                if (doc == null || doc.DocumentElement == null)
                {
                    return "";
                }
                string id = doc.DocumentElement.GetAttribute("examKey");
                // GetAttribute returns "" for an absent attribute, so a root with neither
                // attribute gives "".
                return string.IsNullOrEmpty(id) ? doc.DocumentElement.GetAttribute("owner") : id;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// xpath 所指的第一个节点; 文件或节点不在时返回 null
        /// </summary>
        public static XmlNode GetXmlRowData(string path, string xpath)
        {
            XmlDocument doc = ReadXml(path);
            // A parse error reaches the caller here, unlike in GetXmlId. The node belongs to a
            // document loaded for this call, so editing it does not change the file.
            return doc == null ? null : doc.SelectSingleNode(xpath);
        }

        /// <summary>
        /// xpath 所指的全部节点; 文件不在时返回 null
        /// </summary>
        public static XmlNodeList GetXmlRowDataList(string path, string xpath)
        {
            XmlDocument doc = ReadXml(path);
            // The list belongs to a document loaded for this call, so editing its nodes does not
            // change the file.
            return doc == null ? null : doc.SelectNodes(xpath);
        }
    }
}
