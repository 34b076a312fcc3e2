/*
 * Stores an object of type T as XML in a file and loads it back, using one XmlSerializer per
 * instance and a chosen encoding, UTF-8 by default. The stored path is shared state: Write and
 * Read() use it, and Read(String) can replace it before reading.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System.Text.RegularExpressions;

namespace RenvoFen.Setting
{
    public class SettingManager<T> where T : class
    {
        XmlSerializer xs;
        String path;
        Encoding enc;

        public SettingManager(string filePath)
        {
            xs = new XmlSerializer(typeof(T));
            this.path = filePath;
            this.enc = Encoding.UTF8;
        }
        public SettingManager(string filePath,Encoding encode){
            xs = new XmlSerializer(typeof(T));
            this.path = filePath;
            this.enc = encode;
        }
        /// <summary>
        /// Leaves path null, so a path must come from Read(String) before Write or Read().
        /// </summary>
        public SettingManager(Encoding encode)
        {
            xs = new XmlSerializer(typeof(T));
            this.enc = encode;
        }
        public SettingManager()
        {
            xs = new XmlSerializer(typeof(T));
            this.enc = Encoding.UTF8;
        }

        public void Write(T item)
        {
            // Passing false overwrites an existing file rather than appending.
            using (StreamWriter writer = new StreamWriter(path, false, enc))
            {
                xs.Serialize(writer, item);
            }
        }

        public T Read()
        {
            if (File.Exists(path))
            {
                using (var fs = new StreamReader(path, enc))
                {
                    using (var reader = new XmlTextReader(fs))
                    {
                        // Keeps the reader from fetching external resources such as DTDs.
                        reader.XmlResolver = null;
                        // Any deserialization failure becomes an XmlException with a fixed
                        // message.
                        try
                        {
                            return (T)xs.Deserialize(reader);
                        }
                        catch
                        {
                            throw new XmlException("設定ファイルに誤りがあります。");
                        }
                    }
                }
            }
            else
            {
                throw new IOException("設定ファイルが見つかりません。");
            }
        }
        public T Read(String str)
        {
            // Input starting with a drive root, like "C:\app\set.xml", is stored as the path and
            // read; anything else, like "<Config/>", is parsed as XML text.
            if (Regex.IsMatch(str, @"^[\w]:\\"))
            {
                path = str;
                return Read();
            }
            else
            {
                using (var sr = new StringReader(str))
                    return (T)xs.Deserialize(sr);
            }
        }

    }

}
