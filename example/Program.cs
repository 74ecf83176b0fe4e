/*
 * Calls each script-building method of extrastringsclass once with sample banner, page, app and
 * profile values.
 */
using extrastrings;

extrastringsclass.extra_strings_webgl("top-banner", "https://example.com/game", "app-123");
extrastringsclass.extra_strings_webplayer("top-banner", "https://example.com/game", "app-123");
extrastringsclass.newtab_webgl("https://example.com/profile/player1");
extrastringsclass.DomInjection();
extrastringsclass.newtab_webplayer("player1's", "https://example.com/profile/player1");
