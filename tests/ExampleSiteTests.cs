/*
 * Runs the example site as its own process and checks its FAQ page over HTTP. ExampleSite starts
 * the server, waits until it answers and kills it on disposal. xUnit shares that one instance and
 * its client across every test in ExampleSiteTests, so settings one test stores stay on the server
 * for the next. Each test therefore posts its own settings through Apply first, then reads the
 * markup with Get. Both pass the markup through Tight so assertions can match adjacent tags
 * exactly.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;
using Xunit;

namespace Calvizo.FAQ.Tests
{
	/// <summary>Serves the example site with its start command while the tests run.</summary>
	public class ExampleSite : IDisposable
	{
		public readonly HttpClient Client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8180/") };
		readonly Process server;

		public ExampleSite()
		{
			var start = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "../../../../example/start"));
			start.Environment["PORT"] = "8180";
			server = Process.Start(start)!;
			// Polls the root once a second. The exception filter stops catching at second 300, so
			// a server that never answers fails the fixture after about five minutes instead of
			// hanging.
			for (int second = 0; ; second++)
			{
				try
				{
					Client.GetStringAsync("").Wait();
					return;
				}
				catch (AggregateException) when (second < 300)
				{
					Thread.Sleep(1000);
				}
			}
		}

		public void Dispose()
		{
			// Kill(true) ends the whole process tree, so processes the start command launched stop
			// too.
			server.Kill(true);
		}
	}

	/// <summary>Drives the example page as a browser does: GET it, or post its form with the tool pane's fields and OK.</summary>
	public class ExampleSiteTests : IClassFixture<ExampleSite>
	{
		const string ReturnsGuid = "0c9e5b7a-3f21-4d6e-8b14-a7c2e9d05f32";
		readonly HttpClient client;

		public ExampleSiteTests(ExampleSite site)
		{
			client = site.Client;
		}

		/// <summary>The page's markup with the white space between tags taken out.</summary>
		static string Tight(string html)
		{
			return Regex.Replace(html, @">\s+<", "><");
		}

		string Get()
		{
			return Tight(client.GetStringAsync("").Result);
		}

		string Apply(string listName, string listGuid)
		{
			var form = new Dictionary<string, string> { ["picker_list"] = listName, ["list_GUID"] = listGuid, ["OK"] = "OK" };
			// Copies each hidden input from a fresh GET so the post carries the page's own state.
			// They are added after the three fields, so a hidden input with one of those names
			// would replace it.
			foreach (Match hidden in Regex.Matches(Get(), "type=\"hidden\" name=\"(\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
				form[hidden.Groups[1].Value] = hidden.Groups[2].Value;
			var response = client.PostAsync("Default.aspx", new FormUrlEncodedContent(form)).Result;
			// EnsureSuccessStatusCode throws on a non-2xx reply, which fails the test before any
			// markup is checked.
			return Tight(response.EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result);
		}

		[Fact]
		public void ShowsEveryQuestionOfTheChosenListInTheSummaryAndWithItsAnswer()
		{
			Apply("Product FAQ", "");
			string page = Get();
			string[,] faq = {
				{ "How do I reset my password?", "Use the Forgot password link on the sign-in page." },
				{ "Can I export my data?", "Yes, as CSV from the Settings page." },
				{ "Where are invoices kept?", "Under Billing, one per month." } };
			for (int i = 0; i < faq.GetLength(0); i++)
			{
				Assert.Contains($"<li><a href=\"#faq{i}\">{faq[i, 0]}</a></li>", page);
				Assert.Contains($"<h3 id=\"faq{i}\">{faq[i, 0]}</h3><div class=\"faq-answer\">{faq[i, 1]}</div>", page);
			}
		}

		[Fact]
		public void ToolPaneOffersTheVisibleListsWithTheStoredSettingsAndOKStoresThem()
		{
			Apply("Support & Returns", ReturnsGuid);
			string page = Get();
			Assert.Contains("<option value=\"Product FAQ\">Product FAQ</option>", page);
			Assert.Contains("<option value=\"Support &amp; Returns\" selected=\"true\">Support &amp; Returns</option>", page);
			Assert.DoesNotContain("Workflow Tasks", page);
			Assert.Contains($"<input type=\"text\" name=\"list_GUID\" value=\"{ReturnsGuid}\" />", page);
			Assert.Contains("<h3 id=\"faq0\">How long do returns take?</h3>", page);
		}

		[Fact]
		public void AGuidWinsOverTheName()
		{
			// Checks the page the post itself returns, not a later GET.
			string page = Apply("Product FAQ", ReturnsGuid);
			Assert.Contains("<h3 id=\"faq0\">How long do returns take?</h3>", page);
			Assert.DoesNotContain("How do I reset my password?</h3>", page);
		}

		[Theory]
		[InlineData("Product FAQ", "not-a-guid", "Guid should contain 32 digits")]
		[InlineData("No such list", "", "List 'No such list' does not exist")]
		[InlineData("", "", "FAQ list is not set")]
		public void BadOrMissingSettingsShowTheErrorAndNoEntries(string listName, string listGuid, string error)
		{
			// Stores a working list first, so the missing entries come from the bad settings that
			// follow rather than from an earlier state.
			Apply("Product FAQ", "");
			string page = Apply(listName, listGuid);
			Assert.Contains(error, page);
			Assert.DoesNotContain("faq-answer", page);
			Assert.DoesNotContain("href=\"#faq", page);
		}
	}
}
