using System;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.IO.Compression;

namespace Alrato.Telamon.Framework.General.Helper.Serialization
{
    public static class BinarySerialization
    {
        /// <summary>
        /// Gives the compressed byte array of an object.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static byte[] ObjectToCompressedBinary(Object obj)
        {
            byte[] byteArray = null;

            using (System.IO.MemoryStream memStream = new MemoryStream())
            {
                using (System.IO.Compression.GZipStream zipStream = 
                    new System.IO.Compression.GZipStream(memStream, System.IO.Compression.CompressionMode.Compress, true))
                {
                    WriteObjectInStream(obj, zipStream);
                    zipStream.Flush();
                    zipStream.Close();
                }

                byteArray = memStream.ToArray();
            }

            return byteArray;
        }

        /// <summary>
        /// Gives the byte array of an object that is not compressed.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static byte[] ObjectToBinary(Object obj)
        {
            using (System.IO.MemoryStream ms = new MemoryStream())
            {
                WriteObjectInStream(obj, ms);

                return ms.ToArray();
            }
        }

        /// <summary>
        /// Serializes the object in the given outputstream;
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="targetStream"></param>
        private static void WriteObjectInStream(object obj, System.IO.Stream targetStream)
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binFormat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            
            binFormat.Serialize(targetStream, obj);
        }

        /// <summary>
        /// Serializes the object and stores it in the fileName given
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="fileName"></param>
        public static void ObjectToFile(object obj, String fileName)
        {
            using(System.IO.FileStream file = File.Create(fileName)){
                WriteObjectInStream(obj, file);
            }
        }


        /// <summary>
        /// deserialize an object from its' file name.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static TObject FileToObject<TObject>(String fileName)
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binFormat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            
            using (System.IO.FileStream file = File.OpenRead(fileName))
            {
                var obj = binFormat.Deserialize(file);
                
                return Convert.Cast<TObject>(obj);
            }
        }

        public static TObject StreamToObject<TObject>(Stream stream)
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binFormat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            
            stream.Seek(0, SeekOrigin.Begin);
            var obj = binFormat.Deserialize(stream);

            return Convert.Cast<TObject>(obj);
        }

        /// <summary>
        /// convert an array of bytes to a .net serializable object
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static TObject BytesToObject<TObject>(byte[] bytes)
        {
            using (System.IO.MemoryStream mem = new System.IO.MemoryStream(bytes))
            {
                return StreamToObject<TObject>(mem);
            }   
        }

        /// <summary>
        /// converts a compressed array of bytes to a .net serializable object
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static TObject CompressedBytesToObject<TObject>(byte[] bytes)
        {
            TObject result = default(TObject);

            using (System.IO.MemoryStream memStream = new MemoryStream())
            {
                using (System.IO.MemoryStream inputStream = new MemoryStream(bytes))
                using (System.IO.Compression.GZipStream zipStream =
                    new System.IO.Compression.GZipStream(inputStream, System.IO.Compression.CompressionMode.Decompress, true))
                {
                    StreamHelper.Copy(zipStream, memStream);
                    zipStream.Flush();
                    zipStream.Close();
                }

                result = StreamToObject<TObject>(memStream);
            }

            return result;
        }

        /// <summary>
        /// converts a compressed array of bytes to a .net serializable object in low memory environments.
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static TObject CompressedBytesToObjectWithFile<TObject>(byte[] bytes)
        {
            TObject result = default(TObject);

            var tempFile = System.IO.Path.GetTempFileName();
            File.Delete(tempFile);

            try
            {
                using (System.IO.FileStream fileStream = File.OpenWrite(tempFile))
                {
                    using (System.IO.MemoryStream inputStream = new MemoryStream(bytes))
                    using (System.IO.Compression.GZipStream zipStream =
                        new System.IO.Compression.GZipStream(inputStream, System.IO.Compression.CompressionMode.Decompress, true))
                    {
                        StreamHelper.Copy(zipStream, fileStream);
                        zipStream.Flush();
                        zipStream.Close();
                    }
                }

                GC.Collect();

                result = FileToObject<TObject>(tempFile);
            }
            finally
            {
                File.Delete(tempFile);
            }

            return result;
        }
  
        


    }
}
