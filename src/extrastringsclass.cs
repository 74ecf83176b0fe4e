/*
 * Builds JavaScript snippets and runs them in the hosting web page through Unity's
 * Application.ExternalEval, for two build targets that look up the game element by different ids.
 * The preroll methods open a function wrapper and set a callback that passes the element and three
 * escaped strings to its caller. They then append a loader that inserts an external script and
 * closes the wrapper. The new-tab methods either register a pending link that a later canvas click
 * opens, or call a confirm-dialog function that DomInjection must already have defined. Every
 * caller-supplied string passes through EscapeJs before it is placed inside single quotes.
 */
using System;

namespace extrastrings
{
    public static class extrastringsclass
    {
        #region extra_strings_webgl()

        #region js_constants
        /**************** JavaScript ****************/
        static string webgl = "(function(w){ var domElt = document.getElementById(\"canvas\");";
        /// <summary>
        /// Both webgl and webplayer leave the function wrapper open, and ads_js supplies the
        /// closing "})(window);", so either one must be followed by ads_js to form valid script.
        /// </summary>
        static string webplayer = "(function(w){ var domElt = document.getElementById(\"unityPlayer\");";
        static string ads_js = @"var idnet = document.createElement('script');
					var s = document.getElementsByTagName('script')[0];
					var cdn = document.location.protocol === 'http:' ? 'http://cdn.id.net' : 'https://scdn.id.net';
					
					idnet.type = 'text/javascript';
					idnet.async = true;
					idnet.src = cdn + '/preloader/interstitial.js';
					s.parentNode.insertBefore(idnet, s);
				})(window);";

        /// <summary>
        /// Defines loadjscssfile, escapeHtml and OpenInNewTab in the page; OpenInNewTab waits 50
        /// ms, then shows a confirm dialog from the library this script loads, and opens the URL
        /// only if the user accepts.
        /// </summary>
        static string dom_injector_webplayer = @"function myFunction() { 
			//loaded
		}
		function loadjscssfile(filename, filetype){
			if (filetype==""js""){ 
				var fileref=document.createElement('script');
				fileref.setAttribute(""type"",""text/javascript"");
				fileref.setAttribute(""src"", filename);
			}
			else if (filetype==""css""){
				var fileref=document.createElement(""link"");
				fileref.setAttribute(""rel"", ""stylesheet"");
				fileref.setAttribute(""type"", ""text/css"");
				fileref.setAttribute(""href"", filename);
				
				//first.onload = myFunction(); 
				
			}
			if (typeof fileref!=""undefined""){
				document.getElementsByTagName(""head"")[0].appendChild(fileref);
			}
			
			document.head.appendChild(fileref);
		}
		loadjscssfile(""https://media2.y8.com/y8-studio/Joll/alertify.js/src/alertify.js"", ""js""); 
        loadjscssfile(""https://media2.y8.com/y8-studio/Joll/alertify.js/themes/alertify.core.css"", ""css"");
        loadjscssfile(""https://media2.y8.com/y8-studio/Joll/alertify.js/themes/alertify.default.css"", ""css"");
		console.log('id.net sdk');
		function escapeHtml(text)
		{
			return String(text).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;').replace(/""/g, '&quot;').replace(/'/g, '&#39;');
		}
		function OpenInNewTab(customMessage,url)
		{
				setTimeout(function(){
					var CustomMessage='Checkout ' +escapeHtml(customMessage).fontcolor(""blue"") + ' id.net profile in a new tab' ;
					var Url=url;
					alertify.confirm(CustomMessage, function (e) {
					    if (e) {
					        window.open(Url, '_blank');
					    } else {
					       //Cancel
					    }
					});
				}, 50)
		}";



        /// <summary>
        /// Resets lastval to 0 on each evaluation, so a pending link comes only from the
        /// OpenInNewTab(1, ...) call that follows this part.
        /// </summary>
        static string dom_injector_webgl_1 = @"var link = document.getElementById('canvas');
                         					var profilelink;
											var lastval=0;
											console.log('id.net');";

        static string dom_injector_webgl_2 = @"link.onclick=function () {OpenInNewTab (0,'https://www.id.net')};
                
                function extractDomain(url) 
                {
                    var domain;
                    //find & remove protocol (http, ftp, etc.) and get domain
                    if (url.indexOf('://') > -1) {
                        domain = url.split('/')[2];
                    }
                    else {
                        domain = url.split('/')[0];
                    }
                    //find & remove port number
                    domain = domain.split(':')[0];
                    return domain;
                }

				function OpenInNewTab(val,url) 
				{
                    if(!(extractDomain(url).toLowerCase().includes('y8.com') || extractDomain(url).toLowerCase().includes('id.net')))
                    {
                        url = 'http://www.y8.com';
                    }
                    
					if(val==0 && lastval==1)
					{
						window.open(profilelink, '_blank');
						lastval=0;
					}
					if(val==1)
					{
						 lastval=1;
						 profilelink=url;
					}
				}";

        #endregion

        /// <summary>
        /// Backslashes are doubled first so the backslashes added by later replacements are not
        /// doubled again, e.g. it's becomes it\'s. Null and empty input both return an empty
        /// string, and escaping "&lt;/" keeps the output free of a literal &lt;/ sequence.
        /// </summary>
        static string EscapeJs(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value ?? string.Empty;

            return value
                .Replace("\\", "\\\\")
                .Replace("'", "\\'")
                .Replace("\r", "\\r")
                .Replace("\n", "\\n")
                .Replace("</", "<\\/");
        }

        /// <summary>
        /// The three values become string literals handed to whatever callback the loaded script
        /// passes to idnetPrerollCallback.
        /// </summary>
        public static void extra_strings_webgl(string banner, string url, string AppId)
        {
            
            UnityEngine.Application.ExternalEval(
                webgl + 
                @"
                    w.idnetPrerollCallback = function(callback){
						callback(domElt, '" + EscapeJs(banner) + @"', '" + EscapeJs(url) + @"', '" + EscapeJs(AppId) + @"');
					};" + ads_js);
        }

        #endregion

        #region extra_strings_webplayer()

        public static void extra_strings_webplayer(string banner, string url, string AppId)
        {

            UnityEngine.Application.ExternalEval(
                webplayer +
                @"
                    w.idnetPrerollCallback = function(callback){
						callback(domElt, '" + EscapeJs(banner) + @"', '" + EscapeJs(url) + @"', '" + EscapeJs(AppId) + @"');
					};" + ads_js);
        }

        #endregion

        #region newtab_webgl()

        /// <summary>
        /// The OpenInNewTab call comes before dom_injector_webgl_2 defines the function, which
        /// works because JavaScript hoists function declarations within the evaluated script.
        /// </summary>
        public static void newtab_webgl(string url)
        {

            UnityEngine.Application.ExternalEval(
                dom_injector_webgl_1
                + @"OpenInNewTab (1,'" + EscapeJs(url) + @"');" + dom_injector_webgl_2
                            );
        }

        #endregion

        #region DomInjection()

        /// <summary>
        /// Must run before newtab_webplayer, which calls the OpenInNewTab function this script
        /// defines.
        /// </summary>
        public static void DomInjection()
        {

            UnityEngine.Application.ExternalEval(dom_injector_webplayer);
        }

        #endregion

        #region newtab_webplayer()

        public static void newtab_webplayer(string customMessage,string url)
        {

            UnityEngine.Application.ExternalEval(
                            "OpenInNewTab ('" + EscapeJs(customMessage) +"','"+EscapeJs(url)+ @"');"
                            );
        }

        #endregion
    }

}
