using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CommonUtils.Collections;
using CommonUtils.Extensions;
using CommonUtils.Helpers;
using CommonUtils.Helpers.JsonHelpers;
using Newtonsoft.Json;
using Xunit;

namespace NetHelpers.Tests
{
    public enum Color
    {
        [Description("Bright red")]
        Red,
        Blue
    }

    public class Holder
    {
        [JsonConverter(typeof(JsonObjectToStringJsonConverter))]
        public string Config;
    }

    public class CommonUtilsTests
    {
        [Fact]
        public void ListExtensionsMoveItems()
        {
            var list = new List<string> { "a", "b", "c" };
            list.MoveItemUp("a");
            Assert.Equal(new[] { "b", "a", "c" }, list);
            list.MoveItemDown("c");
            Assert.Equal(new[] { "b", "c", "a" }, list);
            Assert.False(list.CanMoveItemDown("b"));
            Assert.False(list.CanMoveItemUp("a"));
        }

        [Fact]
        public void EnumHelperDescribesAndParses()
        {
            var all = EnumHelper.GetAllValuesAndDescriptions(typeof(Color)).Select(x => x.Description);
            Assert.Equal(new[] { "Bright red", "Blue" }, all);
            Assert.Equal(Color.Blue, 1.ParseEnum<Color>());
            Assert.Equal(Color.Blue, 7.ParseEnum(Color.Blue));
        }

        [Fact]
        public void RowVersionRoundTrip()
        {
            var bytes = 0x0102030405060708UL.TimeStampToByteArray();
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, bytes);
            Assert.Equal(0x0102030405060708UL, bytes.TimeStampToULong());
        }

        [Fact]
        public void JsonObjectIsKeptAsStringAndWrittenBack()
        {
            var holder = JsonConvert.DeserializeObject<Holder>("{\"Config\":{\"a\":1}}");
            Assert.Equal(1, (int)Newtonsoft.Json.Linq.JObject.Parse(holder.Config)["a"]);
            Assert.Equal("{\"Config\":{\"a\":1}}", JsonConvert.SerializeObject(holder));
        }
    }
}
