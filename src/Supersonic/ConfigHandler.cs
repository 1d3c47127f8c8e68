/*
 * Holds a static lookup from config keys to one or more tab-separated values. Either Init overload
 * fills it: one takes a TextAsset and falls back to the Resources asset "config" when given null,
 * the other takes raw text. Getters lower-case the key, return the value at an index and turn a
 * missing key into an empty string or 0. isReady becomes true once Init has created the
 * dictionary, and WaitUntilReady polls it once per frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


namespace Supersonic {
    public static class ConfigHandler {

        /// <summary>
        /// Null until Init runs, so any getter called before Init throws inside KeyExists.
        /// </summary>
        private static Dictionary<string, string[]> m_Dictionary = null;

        public static bool isReady {
            get { return m_Dictionary != null; }
        }

        public static void Init(TextAsset file) {
            m_Dictionary = new Dictionary<string, string[]>();

            if (file == null) {
                string filename = "config";
                file = (TextAsset)Resources.Load(filename, typeof(TextAsset));
            }

            string[] lines = TextUtils.Lines(file.text);
            foreach (string line in lines) {
                // Lines starting with "//" are skipped; other lines split on tabs with empty cells
                // dropped.
                if (line.StartsWith("//"))
                    continue;

                string[] tokens = line.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
                int count = tokens.Length;
                // The lower-cased first token is the key and the remaining tokens are its values.
                // For example, "RewardNumOfCoins\t50\t60" makes GetInt("RewardNumOfCoins") return
                // 50. A repeated key makes Add throw.
                if (count > 1) {
                    string key = tokens[0].ToLower();
                    string[] val = new string[count - 1];
                    for (int i = 1; i < count; i++)
                        val[i - 1] = tokens[i];

                    m_Dictionary.Add(key, val);
                }
                else if (count == 1) {
                    //unbound key
                }
            }
        }

        public static void Init(string filetext) {
            m_Dictionary = new Dictionary<string, string[]>();

            string[] lines = TextUtils.Lines(filetext);
            foreach (string line in lines) {
                if (line.StartsWith("//"))
                    continue;

                string[] tokens = line.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
                int count = tokens.Length;
                if (count > 1) {
                    string key = tokens[0].ToLower();
                    string[] val = new string[count - 1];
                    for (int i = 1; i < count; i++)
                        val[i - 1] = tokens[i];

                    m_Dictionary.Add(key, val);
                }
                else if (count == 1) {
                    //unbound key
                }
            }
        }

        public static bool KeyExists(string key) {
            key = key.ToLower();
            return m_Dictionary.ContainsKey(key);
        }

        public static string GetString(string key) {
            return GetString(key, 0);
        }

        public static string GetString(string key, int index) {
            if (KeyExists(key)) {
                key = key.ToLower();
                string[] val = m_Dictionary[key];
                // An index past the key's value count throws; only a missing key returns an empty
                // string.
                return val[index];
            }
            return string.Empty;
        }

        public static int GetInt(string key) {
            return GetInt(key, 0);
        }
        public static int GetInt(string key, int index) {
            string s = GetString(key, index);
            int result = 0;
            // A missing key or unparsable text yields 0.
            int.TryParse(s, out result);
            return result;
        }

        public static float GetFloat(string key) {
            return GetFloat(key, 0);
        }
        public static float GetFloat(string key, int index) {
            string s = GetString(key, index);
            float result = 0;
            float.TryParse(s, out result);
            return result;
        }

        //Use: 'yield return StartCoroutine(ConfigHandler.WaitUntilReady());'
        public static IEnumerator WaitUntilReady() {
            while (!isReady) {
                yield return null;
            }
        }
    }
}
