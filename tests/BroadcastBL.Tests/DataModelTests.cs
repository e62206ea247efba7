using System;
using BroadcastBL.DataModel.Caches;
using BroadcastBL.DataModel.Contexts;
using BroadcastBL.DataModel.ModelExtensions;
using D23API.Base;
using Xunit;

namespace BroadcastBL.Tests
{
    public class DataModelTests
    {
        [Fact]
        public void ALoadedBroadcastStaysOneInstanceThatTakesTheNewValues()
        {
            var cache = new UniqueModelCache();
            var row = new BROADCASTS { id = 7, network_id = 2, name = "News", duration = TimeSpan.FromMinutes(10) };
            var first = row.ToModel(cache);

            row.name = "Evening news";
            var second = row.ToModel(cache);

            Assert.Same(first, second);
            Assert.Equal("Evening news", first.Name);
            Assert.Equal(ModelStateEnum.Unchanged, first.ModelState);
            Assert.Equal(2, first.GetDataModel().network_id);
        }
    }
}
