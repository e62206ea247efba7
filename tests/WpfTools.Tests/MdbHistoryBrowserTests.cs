using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using MdbHistoryBrowser.Models;
using MdbHistoryBrowser.ViewModels;
using MdbHistoryBrowser.ViewModels.Filters;
using Solrovan.Practices.Prism.Extender.ICSharpCodeTreeView;
using Xunit;

namespace WpfTools.Tests
{
    public class MdbHistoryBrowserTests
    {
        private static PH_HISTORY Row(string user, int ph_id, byte op_code)
        {
            return new PH_HISTORY { UserName = user, PH_ID = ph_id, OP_Code = op_code, GroupID = 1 };
        }

        /// <summary>
        /// A filter tree saved to a .mhb file and loaded back, as the browser's Save and Load
        /// commands do it, selects the same history rows.
        /// </summary>
        [Fact]
        public void FilterTreeSavedAndLoadedSelectsTheSameRows()
        {
            var root = new FilterTreeNode(new CombinerFilter<PH_HISTORY>(CombinerFilterEnum.And, false, null), "Group", false);
            root.Children.Add(new FilterTreeNode(new TextFilterWithData<PH_HISTORY>("UserName", "UserName") { StringValue = "alice" }, "UserName"));
            var or = new FilterTreeNode(new CombinerFilter<PH_HISTORY>(CombinerFilterEnum.Or), "Group");
            root.Children.Add(or);
            or.Children.Add(new FilterTreeNode(new IntFilter<PH_HISTORY>("PH_ID") { IntValue = 7 }, "PH_ID"));
            or.Children.Add(new FilterTreeNode(new ComboboxFilter4Action { SelectedValue = PH_HISTORY_ACTION.ph_inserted }, "OP_Code"));
            var attr = new TextFilterWithData<PH_HISTORY>("Name", "Artist", true, FilteredAttributes.String) { ExtendedParams = "Artist", StringValue = "x" };
            root.Children.Add(new FilterTreeNode(attr, "Artist"));

            var file = Path.Combine(Path.GetTempPath(), "WpfTools.Tests.filter.mhb");
            using (var stream = new FileStream(file, FileMode.Create))
            using (var writer = XmlDictionaryWriter.CreateTextWriter(stream))
            {
                var serializer = new DataContractSerializer(typeof(FilterTreeNode), null, int.MaxValue, true, false, null, new PhHistoryResolver());
                serializer.WriteStartObject(writer, root);
                writer.WriteAttributeString("xmlns", "icsc", null, "http://ICSharpCode.TreeView");
                serializer.WriteObjectContent(writer, root);
                serializer.WriteEndObject(writer);
            }
            FilterTreeNode loaded;
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read))
            using (var reader = XmlDictionaryReader.CreateDictionaryReader(XmlReader.Create(stream)))
                loaded = (FilterTreeNode)new DataContractSerializer(typeof(FilterTreeNode)).ReadObject(reader, true, new PhHistoryResolver());
            File.Delete(file);

            Assert.Equal(3, loaded.Children.Count);
            var loaded_attr = (TextFilterWithData<PH_HISTORY>)((FilterTreeNode)loaded.Children[2]).FilterAction;
            Assert.Equal(FilteredAttributes.String, loaded_attr.Mark);
            Assert.Equal("Artist", loaded_attr.ExtendedParams);
            // The attribute condition reads the database; the rest of the tree is checked on rows.
            root.Children.RemoveAt(2);
            loaded.Children.RemoveAt(2);
            var before = root.GetExpression().Compile();
            var after = loaded.GetExpression().Compile();
            foreach (var row in new[] { Row("alice", 7, 0), Row("alice", 8, 2), Row("alice", 8, 0), Row("bob", 7, 2) })
                Assert.Equal(before(row), after(row));
            Assert.True(after(Row("alice", 8, 2)));
            Assert.False(after(Row("alice", 8, 0)));
        }
        /// <summary>
        /// Fields picked from the filter menu (the history row's columns) give each new node its
        /// filter, mark the tree changed, and the tree's condition selects the rows.
        /// </summary>
        [Fact]
        public void FieldsPickedFromTheMenuBuildTheTreesCondition()
        {
            var root = new FilterTreeNode(new CombinerFilter<PH_HISTORY>(CombinerFilterEnum.And, false, null), "Group", false);
            var menu = (MenuItemSelf<Type>)typeof(FilterTreeNodeBase<PH_HISTORY>)
                .GetMethod("GetRootMenuItems", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(root, new object[] { typeof(IPH_HISTORY), false });
            Func<string, MenuItemSelf<Type>> field = name => menu.Childrens.OfType<PropertyMenuItemSelf<Type>>().Single(m => m.PropertyName == name);
            var user = new FilterTreeNode();
            root.Children.Add(user);
            user.FieldCommand.Execute(field("UserName"));
            var action = new FilterTreeNode();
            root.Children.Add(action);
            action.FieldCommand.Execute(field("OP_Code"));

            Assert.Equal(NodeState.Updated, root.State);
            ((TextFilterWithData<PH_HISTORY>)user.FilterAction).StringValue = "bob";
            ((ComboboxFilter4Action)action.FilterAction).SelectedValue = PH_HISTORY_ACTION.ph_deleted;
            var match = root.GetExpression().Compile();
            Assert.True(match(new PH_HISTORY { UserName = "bob", OP_Code = 0, Name = "Deleted", Value = "1" }));
            Assert.False(match(new PH_HISTORY { UserName = "bob", OP_Code = 0, Name = "Deleted", Value = "0" }));
            Assert.False(match(new PH_HISTORY { UserName = "ann", OP_Code = 0, Name = "Deleted", Value = "1" }));
        }
    }
}
