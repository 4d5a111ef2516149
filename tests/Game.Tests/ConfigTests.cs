using Xunit;

public class ConfigTests
{
    [Fact]
    public void TablesLoadAndAnswerTheGamesLookups()
    {
        // as Logon does before the Game scene
        PureSingleton<ZTConfig>.instance.LoadAllConfigs();
        ZTConfig config = ZTConfig.instance;

        // CreatItem(grade) takes the dog of a grade as DicItem[1000 + grade]
        DBItem dog = config.DicItem[1000 + 7];
        Assert.Equal("cat", dog.Type);
        Assert.Equal(7, dog.Grade);
        Assert.True(dog.Price > config.DicItem[1000 + 6].Price);
        Assert.NotNull(config.GetDBItem(dog.Sketch1));

        Assert.Equal("mainTask", config.GetDBTask(28).Type);
        Assert.Null(config.GetDBItem(0));            // no dog in the homeland
        Assert.Null(config.GetTaskAward(28, 5));     // past the last stage
    }
}
