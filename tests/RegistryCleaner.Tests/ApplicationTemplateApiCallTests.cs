/*
 * Runs ApplicationTemplateApiCall against a one-shot local HTTP server, which takes one posted
 * form, answers with an XML reply naming a new key, and hands the decoded fields back to the test
 * after Execute returns. Without an API URL, the call must fail and record no commands.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using AbSettings;
using Xunit;

namespace RegistryCleaner.Tests
{
    public class ApplicationTemplateApiCallTests
    {
        [Fact]
        public async Task Execute_PostsTheKeyAndLogsAKeyChange()
        {
            using (new TestFolder())
            using (var listener = new HttpListener())
            {
                // Port 0 lets the system pick a free port; the TcpListener is stopped again so the
                // HttpListener can take that port for the URL the call posts to.
                var port = new TcpListener(IPAddress.Loopback, 0);
                port.Start();
                G.S.ApiUrl = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
                port.Stop();
                listener.Prefixes.Add(G.S.ApiUrl);
                listener.Start();
                // GetContext blocks until the call's request arrives, so the server runs on its
                // own task while Execute waits for the reply; awaiting it afterwards yields the
                // posted fields.
                var server = Task.Run(() =>
                {
                    var context = listener.GetContext();
                    var posted = new StreamReader(context.Request.InputStream).ReadToEnd();
                    var reply = Encoding.UTF8.GetBytes("<reply><ChangeApiKeyTo>k2</ChangeApiKeyTo></reply>");
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    context.Response.Close();
                    return posted.Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => WebUtility.UrlDecode(p[1]));
                });

                Assert.True(new ApplicationTemplateApiCall().Execute());

                var data = await server;
                Assert.Equal("RegistryCleaner", data["strangeKey"]);
                Assert.Equal("RegistryCleaner", data["app"]);
                Assert.Contains("version", data.Keys);
                var log = File.ReadAllText(Path.Combine(G.GetLocalAppDataPath(), "log.txt"));
                Assert.Contains("Replacing key", log);
                Assert.Contains("Key replaced with", log);
            }
        }

        [Fact]
        public void Execute_WithoutAnApiUrl_MakesNoRequest()
        {
            using (new TestFolder())
            {
                var call = new ApplicationTemplateApiCall();

                // TestFolder has set ApiUrl to null, so there is nowhere to send a request.
                Assert.False(call.Execute());
                Assert.Empty(call.Commands);
            }
        }
    }
}
