using System;
using System.IO;
using MidaDex.Types;
using Xunit;

// DataStore over the data source that App.config's DataSourceFile/DataSourceType/DataSourceInit name:
// the XmlDataSource stand-in with its SampleData.xml.
public class DataStoreTests
{
    private static DataStore Open()
    {
        return new DataStore(DataStore.LoadDataSource());
    }

    [Fact]
    public void LoadDataSourceTakesFileTypeAndInitFromAppSettings()
    {
        IDataSource source = DataStore.LoadDataSource();
        Assert.Equal("MidaDex.Data.XmlDataSource", source.GetType().FullName);
        Assert.EndsWith("SampleData.xml", source.CurrentDataConnection());
    }

    [Fact]
    public void GetServerReadsTheRowThenServesItFromTheCache()
    {
        DataStore store = Open();
        ServerData.ServersRow server = store.GetServer(2);
        Assert.Equal("127.0.0.1", server.Host);
        Assert.Equal(7001, server.Port);
        Assert.Equal("admin", server.Username);
        store.DataSource = null;
        Assert.Same(server, store.GetServer(2));
    }

    [Fact]
    public void GetServerOfAnUnknownIdFindsNoRowAndSaysSo()
    {
        DataStore store = Open();
        Assert.Equal(0, store.DataSource.ServersGetByID(store.ServerDS.Servers, 99));
        Assert.Throws<ArgumentOutOfRangeException>(() => store.GetServer(99));
    }

    [Fact]
    public void GetServerTypeNamesThePlugIn()
    {
        ServerData.ServerTypeRow type = Open().GetServerType(1);
        Assert.Equal("DevStreamGeneric.dll", type.DLL);
        Assert.Equal("DevStreamGeneric.StreamCam", type.DLLDeviceType);
    }

    [Fact]
    public void GetDeviceAndGetDevicesOfAServer()
    {
        DataStore store = Open();
        ServerData.DevicesRow[] devices = store.GetDevices(2);
        Assert.Equal(new long[] { 2, 3 }, Array.ConvertAll(devices, d => d.DeviceID));
        Assert.Equal(2, store.GetDevice(3).Input1);
        Assert.Equal(1, store.GetDevice(1).ServerID);
    }

    [Fact]
    public void GetUserByName()
    {
        DataStore store = Open();
        Assert.Equal("operator123", store.GetUser("operator").Password);
        Assert.Throws<ArgumentOutOfRangeException>(() => store.GetUser("O'Brien"));
    }

    [Fact]
    public void GetPrefValue()
    {
        DataStore store = Open();
        Assert.Equal("10", store.GetPref(2).Value);
        Assert.Equal(2, store.GetPref());
    }

    [Fact]
    public void GetFileStorePath()
    {
        Assert.Equal("/tmp/midadex-files", Open().GetFileStore(1).Path);
    }

    [Fact]
    public void GetResponseActionsOfAResponseInOrder()
    {
        DataStore store = Open();
        ResponseData.ResponseActionsRow[] actions = store.GetResponseActions(1);
        Assert.Equal(new long[] { 1, 2, 3 }, Array.ConvertAll(actions, a => a.ResponseActionID));
        Assert.Equal(1, store.GetResponse(1).ServerID);
        Assert.Equal(1, store.GetResponseByServerInputEvent(1, 1, -1, 1).ResponseID);
    }

    [Fact]
    public void UpdatesLandInTheDataFile()
    {
        string file = Path.GetTempFileName();
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleData.xml"), file, true);
        try
        {
            DataStore store = new DataStore(DataStore.LoadDataSource("XmlDataSource.dll", "MidaDex.Data.XmlDataSource", file));
            EventData.EventRecordRow record = store.EventDS.EventRecord.NewEventRecordRow();
            record.EventID = 5;
            record.EventRecordTypeID = 41;
            record.Created = DateTime.Now;
            record.Details = "audit";
            store.EventDS.EventRecord.AddEventRecordRow(record);
            store.GetServer(1).Title = "Renamed";
            Assert.Equal(1, store.DataSource.EventRecordsUpdate(store.EventDS.EventRecord));
            Assert.Equal(1, store.DataSource.ServersUpdate(store.ServerDS.Servers));
            Assert.Equal(2, record.EventRecordID);

            DataStore reopened = new DataStore(DataStore.LoadDataSource("XmlDataSource.dll", "MidaDex.Data.XmlDataSource", file));
            Assert.Equal("audit", reopened.GetEventRecords(5)[0].Details);
            Assert.Equal("Renamed", reopened.GetServer(1).Title);
        }
        finally
        {
            File.Delete(file);
        }
    }
}
