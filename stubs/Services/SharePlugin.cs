// Stand-in for the share plug-in (namespace ShareSpace, which three scripts import): the type of
// PluginManager.sharePlugin. Nothing is saved or shared outside the project: each request is
// recorded for a test to read and answered with success through PluginManager's events.
using System;
using System.Collections.Generic;

namespace ShareSpace
{
    public class SharePlugin
    {
        public class Request
        {
            public string channel;     // "Gallery", "Facebook", "Twitter" or "Email"
            public string text;        // url (Facebook), tweet text (Twitter) or mail body (Email)
            public string imagePath;
            public byte[] bytes;       // the image bytes handed to SaveImage
        }

        private readonly PluginManager m_owner;

        public readonly List<Request> requests = new List<Request>();

        internal SharePlugin(PluginManager owner) { m_owner = owner; }

        public void SaveImage(string album, byte[] bytes, int length)
        {
            byte[] copy = new byte[length];
            Array.Copy(bytes, copy, length);
            requests.Add(new Request { channel = "Gallery", bytes = copy });
            m_owner.ImageSaved();
        }

        public void ShareToFacebook(string url, string imagePath) { Shared(new Request { channel = "Facebook", text = url, imagePath = imagePath }); }

        public void ShareToTwitter(string text, string imagePath) { Shared(new Request { channel = "Twitter", text = text, imagePath = imagePath }); }

        public void ShareToEmail(string subject, string body, string imagePath) { Shared(new Request { channel = "Email", text = body, imagePath = imagePath }); }

        void Shared(Request request)
        {
            requests.Add(request);
            m_owner.Shared();
        }
    }
}
