// Stand-in for the ShareSpace namespace of the share plug-in (three scripts import it, none names a
// type in it). Its one type is the record of a gallery save or share asked of PluginManager.sharePlugin.
namespace ShareSpace
{
    public class ShareRequest
    {
        public string channel;     // "Gallery", "Facebook", "Twitter" or "Email"
        public string subject;     // album name (Gallery) or mail subject (Email)
        public string text;        // url (Facebook), tweet text (Twitter) or mail body (Email)
        public string imagePath;
        public byte[] bytes;       // the image bytes handed to SaveImage
    }
}
