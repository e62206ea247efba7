using System;
using System.Threading;
using BroadcastBL.DataModel.Caches;
using BroadcastBL.DataModel.Contexts;
using BroadcastBL.DataModel.ModelExtensions;
using BroadcastBL.DataModel.ModelProviders;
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

        [Fact]
        public void ATemplatePositionReadAgainWithoutItsBroadcastKeepsTheBroadcastAndItsNetwork()
        {
            var cache = new UniqueModelCache();
            var broadcast = new BROADCASTS { id = 7, network_id = 2, name = "News" };
            var position = new BROADCAST_TEMPLATES { id = 3, broadcasts_id = 7, start_time = TimeSpan.FromHours(8), BROADCASTS = broadcast }.ToModel(cache);

            var again = new BROADCAST_TEMPLATES { id = 3, broadcasts_id = 7, start_time = TimeSpan.FromHours(9) }.ToModel(cache);

            Assert.Same(position, again);
            Assert.Equal(TimeSpan.FromHours(9), position.TimeStart);
            Assert.Equal((7, 2), (position.Broadcast.Id, position.NetworkId));
        }

        [Fact]
        public void DataChangedReachesEveryHandlerOfTheManager()
        {
            var manager = new BroadcastModelManager(() => null, new UniqueModelCache());
            using (var first = new ManualResetEventSlim())
            using (var second = new ManualResetEventSlim())
            {
                manager.DataChanged += (sender, args) => first.Set();
                manager.DataChanged += (sender, args) => second.Set();

                manager.FireDataChanged();

                Assert.True(first.Wait(5000));
                Assert.True(second.Wait(5000));
            }
        }
    }
}
