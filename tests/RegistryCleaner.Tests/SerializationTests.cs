/*
 * Round-trips a SerializableDictionary through XmlSerializer and an object through
 * SerializationHelper. The helper must write an XML declaration and refuse XML written for another
 * type with InvalidOperationException.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Xunit;

namespace RegistryCleaner.Tests
{
    public class SerializationTests
    {
        public class Sample
        {
            public string Name { get; set; }
            public int Count { get; set; }
        }

        [Fact]
        public void SerializableDictionary_RoundTripsThroughXmlSerializer()
        {
            var serializer = new XmlSerializer(typeof(SerializableDictionary<string, int>));
            var dictionary = new SerializableDictionary<string, int> { { "a", 1 }, { "b", 2 } };
            var writer = new StringWriter();
            serializer.Serialize(writer, dictionary);

            var read = (SerializableDictionary<string, int>)serializer.Deserialize(new StringReader(writer.ToString()));
            // A bare root element with no entries must give an empty dictionary rather than fail.
            var empty = (SerializableDictionary<string, int>)serializer.Deserialize(new StringReader("<dictionary />"));

            Assert.Equal(dictionary, read);
            Assert.Empty(empty);
        }

        [Fact]
        public void SerializationHelper_RoundTripsAndRefusesXmlOfAnotherType()
        {
            var xml = SerializationHelper.Serialize(new Sample { Name = "Größe", Count = 3 });

            var read = (Sample)SerializationHelper.Deserialize(typeof(Sample), xml);

            Assert.StartsWith("<?xml", xml);
            // The non-ASCII name must appear as it is, not as character references.
            Assert.Contains("<Name>Größe</Name>", xml);
            Assert.Equal("Größe", read.Name);
            Assert.Equal(3, read.Count);
            // Text serialized from a string must not be accepted as a Sample.
            Assert.Throws<InvalidOperationException>(() => SerializationHelper.Deserialize(typeof(Sample), SerializationHelper.Serialize("text")));
        }
    }
}
