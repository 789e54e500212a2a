using CyleDor.Connector;
using Xunit;

public class RecordTests
{
    [Fact]
    public void ListIsAccepted()
    {
        string url = "http://127.0.0.1:18081/list1.html";
        Assert.NotNull(MJListInfo.create(Pages.List("http://127.0.0.1:18081/", Pages.ListCrc(url)), url));
    }
}
