// Stand-in for the Unity engine: saved settings, loaded assets, the application and the web.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// The player sets this folder.
        /// </summary>
        public static string persistentDataPath = ".";

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    /// <summary>
    /// Kept in PlayerPrefs.txt in Application.persistentDataPath, one key=value a line, written at
    /// each change so that progress survives a restart.
    /// </summary>
    public static class PlayerPrefs
    {
        static string file
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, string> read()
        {
            Dictionary<string, string> prefs = new Dictionary<string, string>();
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    int eq = line.IndexOf('=');
                    prefs[line.Substring(0, eq)] = line.Substring(eq + 1);
                }
            }
            return prefs;
        }

        static void set(string key, string value)
        {
            Dictionary<string, string> prefs = read();
            if (value == null)
            {
                prefs.Remove(key);
            }
            else
            {
                prefs[key] = value;
            }
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static int GetInt(string key, int default_value)
        {
            return read().TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : default_value;
        }

        public static float GetFloat(string key, float default_value = 0f)
        {
            return read().TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : default_value;
        }

        public static void SetInt(string key, int value)
        {
            set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string key, float value)
        {
            set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void DeleteKey(string key)
        {
            set(key, null);
        }
    }

    /// <summary>
    /// Reads the Resources folder that the build copies beside the assemblies. A path names a file
    /// without its extension; a missing one gives null, as in Unity. Each asset is made once, as an
    /// object of the asked type (or of its file's kind) named after the file.
    /// </summary>
    public static class Resources
    {
        static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static Dictionary<string, Type> kinds = new Dictionary<string, Type>
        {
            { ".png", typeof(Texture2D) },
            { ".mat", typeof(Material) },
            { ".ttf", typeof(Font) }
        };

        public static Object Load(string path)
        {
            return load(path, null);
        }

        public static T Load<T>(string path) where T : Object
        {
            return load(path, typeof(T)) as T;
        }

        static Object load(string path, Type type)
        {
            string key = path + " " + type;
            if (!loaded.TryGetValue(key, out Object asset))
            {
                string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
                string file_name = Path.GetFileName(path);
                string file = file_name.Length > 0 && Directory.Exists(folder) ? Directory.GetFiles(folder, file_name + ".*").FirstOrDefault() : null;
                if (file != null)
                {
                    asset = (Object)Activator.CreateInstance(type ?? kinds[Path.GetExtension(file)], true);
                    asset.name = Path.GetFileNameWithoutExtension(file);
                }
                loaded[key] = asset;
            }
            return asset;
        }
    }

    /// <summary>
    /// A real HTTP POST of the form, made on another thread; isDone is set when the reply is in or
    /// the request has failed. HttpClient follows the http_proxy setting.
    /// </summary>
    public class WWW
    {
        public volatile bool isDone;
        /// <summary>
        /// Null unless the request failed or the server answered with an error status.
        /// </summary>
        public string error;

        public WWW(string url, WWWForm form)
        {
            Task.Run(async () =>
            {
                try
                {
                    using HttpClient client = new HttpClient();
                    using HttpResponseMessage response = await client.PostAsync(url, form.content);
                    if (!response.IsSuccessStatusCode)
                    {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                catch (Exception e)
                {
                    error = e.Message;
                    Console.WriteLine("WWW " + url + ": " + e.Message);
                }
                isDone = true;
            });
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }

    /// <summary>
    /// Sent as multipart form data.
    /// </summary>
    public class WWWForm
    {
        public MultipartFormDataContent content = new MultipartFormDataContent();

        public void AddField(string field_name, string value)
        {
            content.Add(new StringContent(value), field_name);
        }

        public void AddBinaryData(string field_name, byte[] contents, string file_name, string mime_type)
        {
            ByteArrayContent part = new ByteArrayContent(contents);
            part.Headers.ContentType = new MediaTypeHeaderValue(mime_type);
            content.Add(part, field_name, file_name);
        }
    }
}
