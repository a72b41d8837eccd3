/*
 * String helpers that split a path on its last slash, or a name on its last dot.
 */
using UnityEngine;

public class FileNameUtil {

	public FileNameUtil ()
	{
	
	}

	public static string GetFilePath(string strFilename)
	{
		// A forward slash wins; a backslash is searched only when there is no forward slash, so a
		// path with mixed separators splits at its last '/'.
		int npos = strFilename.LastIndexOf ("/");
		if (npos == -1) 
		{		        
			npos = strFilename.LastIndexOf("\\");
		}

		if (npos == -1) {
			return string.Empty;
		}

		// 'a/b/c.png' gives 'a/b'; a name with no separator gives an empty string.
		return strFilename.Substring (0, npos);
	}

	public static string GetFileName( string strFilename ) {
				int pos = strFilename.LastIndexOf ("/");
				if (pos == -1) {		        
						pos = strFilename.LastIndexOf ("\\");
				}
	
				if (pos == -1) {
						return strFilename;
				}

				// Keeps everything after the separator: 'dir\x.txt' gives 'x.txt'.
				return strFilename.Substring (pos + 1, strFilename.Length - pos - 1);
	}
	
	public static string RemoveFileExt( string strFilename )
	{
		// Returns the text before the last dot, so 'a.png' gives 'a'.
		int nPos = strFilename.LastIndexOf (".");
		if (nPos != -1) {
			return strFilename.Substring(0, nPos);
		}
		
		return strFilename;	
	}
	
	public static string ChangeFileExt( string strFilename, string strExt )
	{
		int pos = strFilename.LastIndexOf ('.');
		if (pos != -1) {
						// strExt must carry its own dot: ('a.png', '.jpg') gives 'a.jpg'. A name
						// with no dot comes back unchanged.
						return strFilename.Substring (0, pos) + strExt;
				}


		return strFilename;
	}

	public static string GetFileExt( string strFilename )
	{
		int pos = strFilename.LastIndexOf ('.');
		if (pos != -1) {
						// The result includes the dot, so 'a.png' gives '.png'; with no dot, the
						// whole input is returned.
						return strFilename.Substring (pos, strFilename.Length - pos);
		}
		
		return strFilename;
	}
}
