using System;
using System.IO;
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

public class CloudSaveTests : IDisposable
{
    readonly GameServer server;
    /// <summary>
    /// There is one folder per process id. Each test's constructor creates it, and Dispose deletes
    /// it with its contents.
    /// </summary>
    readonly string settingsFolder = Path.Combine(Path.GetTempPath(), "game-server-" + Environment.ProcessId);

    public CloudSaveTests()
    {
        Directory.CreateDirectory(settingsFolder);
        server = new GameServer(settingsFolder);
        var settings = ProtoLoader<WebSocketProxySettings>.Instance;
        settings.IsEnabled = true;
        // The server was created with port 0, which picks a free port; that port is read back here
        // so the game connects to this test's server.
        settings.Entries = new System.Collections.Generic.List<WebSocketEntry> { new WebSocketEntry { URL = server.Host, Port = server.Port.ToString() } };
        settings.SelectedEntry = 0;
    }

    public void Dispose()
    {
        server.Dispose();
        foreach (var client in WebSocketProxy.ClientPool) client.DisposeWS();
        // Waits until every client's queue is drained before the pool is emptied, so no message is
        // still pending when the next test starts.
        GameHost.WaitFor(() => WebSocketProxy.ClientPool.All(c => c.RemainingMessageCount == 0));
        WebSocketProxy.ClientPool.Clear();
        Directory.Delete(settingsFolder, true);
        ProtoLoader<WebSocketProxySettings>.RecacheInstance();
        ProtoLoader<TinySettings>.RecacheInstance();
        NetworkHandler.Instance = null;
    }

    [Fact]
    public void SavingToTheCloudUploadsTheSaveToTheServer()
    {
        GameHost.Boot();
        GameHost.Frames(3);

        TinyData.Save(true);

        var userId = TinyData.Instance.UserID;
        GameHost.WaitFor(() => server.Saves.ContainsKey(userId));
        var stored = server.Saves[userId];
        Assert.Equal("TinyData", stored.TypeName);
        Assert.Equal(TinyData.Instance.TimeStamp, stored.TimeStamp);
        // The uploaded bytes are the protobuf form of the save, so deserializing them must give
        // back the same user id.
        Assert.Equal(userId, BasicSingleton<ProtobufSerializer>.Instance.DeserializeObject<TinyData>(stored.Data).UserID);
        // Forgets the saves on each poll and waits until the TinyData instance then carries the
        // uploaded time stamp.
        GameHost.WaitFor(() => { GameHost.ForgetSaves(); return TinyData.Instance.TimeStamp == stored.TimeStamp; });
    }

    [Fact]
    public void LoginAdoptsTheGameCenterIdWhenTheServerHasNoSaveAndKeepsALocalSaveAsRecentAsTheServers()
    {
        GameHost.Boot();
        GameHost.Frames(3);
        Assert.False(TinyData.HasSave());
        var oldId = TinyData.Instance.UserID;
        // Puts a save under the old id on the server; the login below is expected to delete it.
        server.Saves[oldId] = new StoredSave { UserID = oldId };
        var gcId = Social.localUser.id;
        Assert.True(GameCenterProxy.IsAuthenticated);

        var finished = 0;
        // finished counts the callbacks, so the waits below tell the first login apart from the
        // second.
        TinyCloud.Login(() => finished++, force: true);
        GameHost.WaitFor(() => finished == 1);
        Assert.Equal(gcId, TinyData.Instance.UserID);
        Assert.True(TinyData.Instance.GCAutoSignIn);
        GameHost.WaitFor(() => !server.Saves.ContainsKey(oldId));

        TinyData.Save(true);
        GameHost.WaitFor(() => server.Saves.ContainsKey(gcId));
        GameHost.WaitFor(() => { GameHost.ForgetSaves(); return TinyData.Instance.TimeStamp == server.Saves[gcId].TimeStamp; });
        TinyCloud.Login(() => finished++, force: true);
        GameHost.WaitFor(() => finished == 2);
        Assert.Equal(gcId, TinyData.Instance.UserID);
        // The log line ending in the server's time stamp shows that the second login compared the
        // local save with the server's.
        Assert.Contains(GameHost.Log.ToArray(), l => l.EndsWith(" server: " + server.Saves[gcId].TimeStamp));
        // Expected trace: check for the Game Center id (3, NoMatch, because only the old id is
        // stored), delete the old id (2), upload (1), then check again (3, Match).
        Assert.Equal(new byte[] { 3, 2, 1, 3 }, server.Requests.Select(r => r.Key).ToArray());
    }

    [Fact]
    public void ALevelLoadReplacesServerSideSettingsWithTheServersNewerVersion()
    {
        var served = BasicSingleton<ProtobufSerializer>.Instance.DeserializeObject<TinySettings>(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources", "TinySettings_proto.bytes")));
        // Raises the version one above the shipped file's and sets a gold value that can only come
        // from the served settings.
        served.m_Version += 1;
        served.StartGoldAndroid = 4321;
        File.WriteAllText(Path.Combine(settingsFolder, "TinySettings_proto_version.txt"), served.m_Version.ToString());
        File.WriteAllBytes(Path.Combine(settingsFolder, "TinySettings_proto.bytes"), BasicSingleton<ProtobufSerializer>.Instance.SerializeObject(served));

        GameHost.Boot();
        GameHost.Frames(3);
        GameManager.LoadLevel("Main_menu");

        GameHost.Loaded();
        Assert.Equal(4321, ProtoLoader<TinySettings>.Instance.StartGoldAndroid);
        Assert.Equal(served.m_Version, ProtoLoader<TinySettings>.Instance.Version);
        // Only settings requests (0x64 and above) are compared: one version read, then one
        // settings read.
        Assert.Equal(new byte[] { 0x64, 0x65 }, server.Requests.Select(r => r.Key).Where(k => k >= 0x64).ToArray());
    }

    [Fact]
    public void ALevelLoadEndsWithTheLocalSettingsWhenTheServersVersionFileIsNotANumber()
    {
        File.WriteAllText(Path.Combine(settingsFolder, "TinySettings_proto_version.txt"), "<html>Not Found</html>");

        GameHost.Boot();
        GameHost.Frames(3);
        GameManager.LoadLevel("Main_menu");

        GameHost.Loaded();
        // Only the version file is requested; its text is not a number, so the settings file is
        // never fetched.
        Assert.Equal(new byte[] { 0x64 }, server.Requests.Select(r => r.Key).Where(k => k >= 0x64).ToArray());
    }
}
