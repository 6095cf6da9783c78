/*
 * Turns score JSON, given directly or read whole from a file, into a Score. The default serializer
 * options match property names case-sensitively.
 */
using System;
using System.IO;
using System.Text.Json;

namespace STSP.Database
{
    class ScoreBuilder
    {
        public static Score Create(String json) {
            return (JsonSerializer.Deserialize<Score>(json));
        }
        public static Score ParseFile(String Path)
        {
            Console.WriteLine(Path);
            String file_name = Path;

            // The reader is disposed once the whole text has been read and parsed.
            using (StreamReader file_reader = new StreamReader(file_name))
            {
                return (Create(file_reader.ReadToEnd()));
            }
        }
    }
}
