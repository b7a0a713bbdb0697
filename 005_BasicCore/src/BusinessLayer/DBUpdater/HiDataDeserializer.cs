/*
 * Turns an XML string into a HiDataDto with XmlSerializer, reading through an XmlReader that
 * prohibits DTDs. Any failure, such as malformed XML, a DTD or a null string, is swallowed and
 * returns null, so callers must check for null. The ref string is only read.
 */
using MobileFitting.Core.BusinessLayer.DBManager;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Basic.Core.BusinessLayer.DBUpdater
{
    public class HiDataDeserializer
    {
        public MobileFitting.Core.BusinessLayer.DataStructures.HiData.HiDataDto Deserialize(ref string hiDataString)
        {
            MobileFitting.Core.BusinessLayer.DataStructures.HiData.HiDataDto hiData = null;
            try
            {
                var serializer =
                    new XmlSerializer(typeof(MobileFitting.Core.BusinessLayer.DataStructures.HiData.HiDataDto));
                TextReader t = new StringReader(hiDataString);
                var reader = XmlReader.Create(t, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit });
                hiData = (MobileFitting.Core.BusinessLayer.DataStructures.HiData.HiDataDto) serializer.Deserialize(reader);
            }
            catch (Exception)
            {
            }
            return hiData;
        }
    }
}
