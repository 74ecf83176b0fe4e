/*
 * Checks the JavaScript text each extrastringsclass method emits by redirecting Console output and
 * comparing strings. Capture swaps in a StringWriter, runs the call, restores the previous writer
 * and returns what was written. Tests check starts, ends and contained fragments, and compare
 * IndexOf positions to pin the order of statements within a script. One test captures DomInjection
 * and newtab_webplayer separately, and another checks how awkward characters are escaped.
 */
using System;
using System.IO;
using extrastrings;
using Xunit;

namespace extrastrings.Tests
{
    // One class, so the tests run one at a time and each reads only its own Console output.
    public class extrastringsclassTests
    {
        static string Capture(Action call)
        {
            var original = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            // The finally restores Console.Out even when the call throws, so later output goes
            // back to the real console.
            try { call(); }
            finally { Console.SetOut(original); }
            return output.ToString();
        }

        [Fact]
        public void WebglAdCallsBackWithCanvasAndValues()
        {
            string script = Capture(() => extrastringsclass.extra_strings_webgl("banner1", "https://example.com/g", "app7"));

            Assert.StartsWith("(function(w){ var domElt = document.getElementById(\"canvas\");", script);
            Assert.Contains("callback(domElt, 'banner1', 'https://example.com/g', 'app7');", script);
            // The callback must be assigned before the loader script is inserted, so its text has
            // to appear earlier.
            Assert.True(script.IndexOf("w.idnetPrerollCallback") < script.IndexOf("s.parentNode.insertBefore(idnet, s);"));
            Assert.EndsWith("})(window);" + Environment.NewLine, script);
        }

        [Fact]
        public void WebplayerAdCallsBackWithUnityPlayerAndValues()
        {
            string script = Capture(() => extrastringsclass.extra_strings_webplayer("banner1", "https://example.com/g", "app7"));

            Assert.StartsWith("(function(w){ var domElt = document.getElementById(\"unityPlayer\");", script);
            Assert.Contains("callback(domElt, 'banner1', 'https://example.com/g', 'app7');", script);
            Assert.Contains("s.parentNode.insertBefore(idnet, s);", script);
        }

        [Fact]
        public void NewtabWebglStoresUrlThenBindsCanvasClick()
        {
            string script = Capture(() => extrastringsclass.newtab_webgl("https://example.com/p/1"));

            // store is where the URL is recorded; the checks place it after the canvas lookup and
            // before the click handler.
            int store = script.IndexOf("OpenInNewTab (1,'https://example.com/p/1');");
            Assert.True(store > script.IndexOf("document.getElementById('canvas')"));
            Assert.True(script.IndexOf("link.onclick=function () {OpenInNewTab (0,") > store);
            Assert.Contains("function OpenInNewTab(val,url)", script);
        }

        [Fact]
        public void NewtabWebplayerCallsFunctionDefinedByDomInjection()
        {
            string injected = Capture(extrastringsclass.DomInjection);
            string call = Capture(() => extrastringsclass.newtab_webplayer("Player One", "https://example.com/p/1"));

            Assert.Contains("function OpenInNewTab(customMessage,url)", injected);
            Assert.Contains("window.open(Url, '_blank');", injected);
            Assert.Equal("OpenInNewTab ('Player One','https://example.com/p/1');" + Environment.NewLine, call);
        }

        [Fact]
        public void ValuesAreEscapedIntoSingleQuotedLiterals()
        {
            string escaped = Capture(() => extrastringsclass.newtab_webplayer("it's \\ a\r\nb</script>", null));

            // ' becomes \', a backslash is doubled, CR and LF become \r and \n, </ becomes <\/,
            // and the null url gives ''.
            Assert.Equal(@"OpenInNewTab ('it\'s \\ a\r\nb<\/script>','');" + Environment.NewLine, escaped);
        }
    }
}
