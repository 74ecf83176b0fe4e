// Stand-in for the Unity engine's Application.ExternalEval: with no web page to run the script in, it prints the script to standard output.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static void ExternalEval(string script)
        {
            Console.WriteLine(script);
        }
    }
}
