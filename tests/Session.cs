using System.Reflection;
using Microsoft.AspNetCore.Builder;
using Rg.Plugins.Popup.Services;
using StandInPhone;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests;

/// <summary>
/// A fresh stand-in server (its data as seeded) and the stand-in phone started with no saved
/// settings, driven by the same typed commands a user gives.
/// </summary>
public sealed class Session : IDisposable
{
    readonly WebApplication _server;

    public Phone Phone { get; }
    public string ServerAddress { get; }

    public Session(string? userName = "jsmith", string password = "123456")
    {
        Preferences.Clear();
        SecureStorage.RemoveAll();
        _server = StandInServer.Create(new[] { "--urls", "http://127.0.0.1:0" });
        _server.StartAsync().GetAwaiter().GetResult();
        ServerAddress = _server.Urls.Single();
        Phone = Phone.Start();
        if (userName != null) SignIn(userName, password);
    }

    public string Port => new Uri(ServerAddress).Port.ToString();

    /// <summary>Fills the Settings page as a user does and taps Save.</summary>
    public string SignIn(string userName, string password, string address = "http://127.0.0.1")
    {
        Do($"type ServiceAddress {address}");
        Do($"type Port {Port}");
        Do($"type UserName {userName}");
        Do($"type Password {password}");
        return Do("tap Save");
    }

    public string Do(string command) => Phone.Do(command);

    /// <summary>Waits for a call made on the UI thread, which its continuations come back to.</summary>
    public T Wait<T>(Task<T> task)
    {
        Phone.Loop.RunUntil(() => task.IsCompleted, Phone.Timeout, "a call");
        return task.GetAwaiter().GetResult();
    }

    public Page Page => Phone.TopPage;

    /// <summary>A view of the page on screen by its name (x:Name or field).</summary>
    public T View<T>(string name) => (T)Page.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)!.GetValue(Page)!;

    public string Text(string name) => View<Label>(name).Text;

    /// <summary>The message of the info popup on screen, which OK then closes.</summary>
    public string Popup()
    {
        Assert.Equal("InfoPopup", Page.GetType().Name);
        string message = Text("MessageLabel");
        Do("tap OK");
        return message;
    }

    public void Dispose()
    {
        Phone.Dispose();
        _server.StopAsync().GetAwaiter().GetResult();
        ((IDisposable)_server).Dispose();
    }
}
