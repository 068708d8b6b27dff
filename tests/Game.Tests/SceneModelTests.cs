/*
 * Builds a SceneModel from in-memory config streams and checks its parsing, its lookups and its
 * item index generator. Each ConfigBytes starts with a row count followed by the rows, which
 * ParseItemConfig and ParseComposeConfig read in that order.
 */
using Game.Const;
using Game.Main.Model;
using Xunit;

namespace Game.Tests
{
    public class SceneModelTests
    {
        private static SceneModel ModelWithConfig()
        {
            ConfigBytes items = new ConfigBytes().Int(6)
                .Item("tyre", ItemScriptTypeConst.TYRE, tyreId: 4)
                .Item("shirt", ItemScriptTypeConst.CLOTHING, topsId: 7, pantsId: 0)
                .Item("trousers", ItemScriptTypeConst.CLOTHING, topsId: 0, pantsId: 3)
                .Item("babyshirt", ItemScriptTypeConst.BABY_CLOTHING, topsId: 7)
                .Item("boots", ItemScriptTypeConst.SHOES, shoesId: 0)
                .Item("cup", ItemScriptTypeConst.CUP);
            // Two rows of three ids: cup with tyre gives shirt, and boots with cup gives trousers.
            ConfigBytes compose = new ConfigBytes().Int(2).Str("cup").Str("tyre").Str("shirt").Str("boots").Str("cup").Str("trousers");
            SceneModel model = new SceneModel();
            model.ParseItemConfig(items.ToStream());
            model.ParseComposeConfig(compose.ToStream());
            return model;
        }

        [Fact]
        public void ParsesItemRowsInOrder()
        {
            SceneModel model = ModelWithConfig();

            Assert.Equal(6, model.itemConfig.Length);
            ItemData shirt = model.GetItemData("shirt");
            Assert.Equal(ItemScriptTypeConst.CLOTHING, shirt.scriptType);
            Assert.Equal(7, shirt.topsId);
            Assert.True(shirt.canTouch);
            // canTouch and the red channel are not passed to Item above, so they come from
            // defaults that ConfigBytes writes.
            Assert.Equal(200, shirt.color.r);
            Assert.Null(model.GetItemData("missing"));
        }

        [Fact]
        public void ComposeDataMatchesEitherOfTheFirstTwoIds()
        {
            SceneModel model = ModelWithConfig();

            // Cup is one of the first two ids in both rows, so both rows match.
            Assert.Equal(2, model.GetComposeData("cup").Count);
            Assert.Equal("shirt", model.GetComposeData("tyre")[0].id3);
            // Shirt appears only as the third id, so no row matches it and the lookup yields null.
            Assert.Null(model.GetComposeData("shirt"));
        }

        [Fact]
        public void LookupsByPartIdFollowTheirZeroRules()
        {
            SceneModel model = ModelWithConfig();

            Assert.Equal("tyre", model.GetItemDataByTyreId(4).id);
            Assert.Equal("shirt", model.GetClothingDataByTopsId(7).id);
            Assert.Equal("babyshirt", model.GetBabyClothingDataByTopsId(7).id);
            Assert.Equal("trousers", model.GetItemDataByPantsId(3).id);
            // Zero means "none" for tops and pants, but shoes id 0 still matches.
            Assert.Null(model.GetClothingDataByTopsId(0));
            Assert.Null(model.GetItemDataByPantsId(0));
            Assert.Equal("boots", model.GetItemDataByShoesId(0).id);
        }

        [Fact]
        public void GenerateItemIndexKeepsTheFloorAndWraps()
        {
            SceneModel model = new SceneModel();

            // Indices start at 1000; at uint.MaxValue the next index wraps back to 1000, not to 0.
            Assert.Equal(1000u, model.GenerateItemIndex());
            Assert.Equal(1001u, model.GenerateItemIndex());
            model.maxItemIndex = uint.MaxValue;
            Assert.Equal(1000u, model.GenerateItemIndex());
        }
    }
}
