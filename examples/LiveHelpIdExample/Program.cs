/*
 * Builds a topic id and an output id from command-line values, prints the Encoded text of each,
 * then reads that text back through the matching decoding type and prints what it recovers.
 */
using System;
using TELTATRO.LiveHelpKeyKit;

namespace LiveHelpIdExample
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("usage: LiveHelpIdExample KEY VERSION TOPIC [TITLE]");
                return 1;
            }

            // Without a fourth argument the title is null, and decoding gives a null title back.
            var topicId = new LiveHelpTopicEncryptedId(args[0], args[1], args[2], args.Length > 3 ? args[3] : null);
            Console.WriteLine("Topic id: " + topicId.Encoded);
            var topic = new LiveHelpTopicDecryptedId(topicId.Encoded);
            Console.WriteLine("Key: " + topic.Key + ", Version: " + topic.Version + ", Topic: " + topic.Topic + ", Title: " + topic.Title);

            var outputId = new LiveHelpOutputEncryptedId(args[0], args[1]);
            Console.WriteLine("Output id: " + outputId.Encoded);
            var output = new LiveHelpOutputDecryptedId(outputId.Encoded);
            Console.WriteLine("Key: " + output.Key + ", Version: " + output.Version);
            return 0;
        }
    }
}
