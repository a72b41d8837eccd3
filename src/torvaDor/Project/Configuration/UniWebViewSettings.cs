namespace torvaDor.Project.Configuration {
    using UnityEngine;

    public static class UniWebViewSettings {
         public static int uiResolutionX = 384;
         public static int uiResolutionY = 640;
         public static int topInset = 50; //topspace for webview
        public static int leftInset; //space between left of screen and the webview
        public static int bottomInset; //space between bottom of screen to webview bottom
        public static int rightInset; //space between right of screen and other side of the webview
    }
}
