/*
 * Loads a WakaStory from a file in one of two ways. readFromFile_obsolete reads the hand-written
 * binary layout through WakaStory.read, and any error propagates to the caller.
 * deserializeFromFile_obsolete uses BinaryFormatter limited by a binder that accepts only certain
 * types. On failure it logs the error and returns null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using pelvodex.kihon;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Diagnostics;

namespace waka.lib.Models
{

    public class WakaStoryBinaryReader
    {
        private sealed class WakaStoryBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // With throwOnError false, GetType returns null for a type it cannot resolve, and
                // that null is rejected in the next step.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !isAllowed(type))
                {
                    throw new SerializationException("読み込めない型です type=" + typeName);
                }
                return type;
            }
            /// <summary>
            /// Checks recursively. Arrays and List&lt;&gt; are judged by their element type;
            /// anything else must be primitive, string, or defined in WakaStory's assembly. For
            /// example, List&lt;WakaTagPara&gt;[] passes, while Dictionary&lt;,&gt; fails the
            /// assembly check.
            /// </summary>
            private static bool isAllowed(Type type)
            {
                if (type.IsArray)
                {
                    return isAllowed(type.GetElementType());
                }
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    return isAllowed(type.GetGenericArguments()[0]);
                }
                return type.IsPrimitive || type == typeof(string) || type.Assembly == typeof(WakaStory).Assembly;
            }
        }

        WakaLogger log_;
        public WakaStoryBinaryReader(WakaLogger log)
        {
            log_ = log;
        }
        public WakaStory readFromFile_obsolete(string path)
        {
            var sw = Stopwatch.StartNew();
            WakaStory story = new WakaStory();
            using (var fs = File.OpenRead(path))
            using (var reader = new BinaryReader(fs))
            {
                story.read(reader);
                reader.Close();
            }
            sw.Stop();
            return story;
        }
        public WakaStory deserializeFromFile_obsolete(string path)
        {
            var sw = Stopwatch.StartNew();
            WakaStory story = null;
            try
            {
                using (System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Open,
                        System.IO.FileAccess.Read))
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter f =
                        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    f.Binder = new WakaStoryBinder();

                    story = (WakaStory)f.Deserialize(fs);
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                log_.err(path, 0, "binstory", "ファイルを読み込めません msg=" + ex.Message);
            }
            sw.Stop();

            return story;
        }

    }
}
