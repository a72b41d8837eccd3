/*
 * Represents an error from the service or from local checks, holding a status code, an ErrorType
 * and a description. It can be built from a JSON error body with statusCode, errorCode and message
 * fields, or directly from values. A text error code is mapped to ErrorType by name.
 */
using System;
using torvaDor.Utilities;
using torvaDor.Utilities.Debugging;

namespace torvaDor {
	public class TorvaDorError {
		private const string JSON_KEY_STATUS_CODE = "statusCode";
		private const string JSON_KEY_ERROR_CODE = "errorCode";
		private const string JSON_KEY_ERROR_DESCRIPTION = "message";

		public enum ErrorType {
			UnknownError,
			NetworkError,
			InvalidRequest,
			JsonParsingError,
			LocationDeniedError,
			LocationServicesDisabledError,
			UnexpectedServerResponse,
			ServiceTicketNotAuthorized,
			InvalidSessionId,
			LoginCancelled,
			RestException
		}
		
		public int statusCode { get; private set; }
		public string errorDescription { get; private set; }
		public ErrorType errorType { get; private set; }
		
		/// <summary>
		/// The setter maps the text to an ErrorType member by exact, case-sensitive name, so
		/// "InvalidSessionId" maps but "invalidSessionId" does not. Anything unmatched, including
		/// null, is logged and stored as UnknownError. The getter returns the enum name.
		/// </summary>
		private string errorCode {
			get {
				return errorType.ToString();
			}
			set {
				try{
					errorType = (ErrorType)Enum.Parse(typeof(ErrorType), value);
				}
				catch {
					DebugManager.LogError("TorvaDorError::[set]errorCode - Received Invalid Error Code: " + value);
					errorType = ErrorType.UnknownError;
				}
			}
		}
		
		public TorvaDorError(string jsonString) {
			InitializeFromJson(new JSONObject(jsonString));
		}
		
		public TorvaDorError(JSONObject jsonData) {
			InitializeFromJson(jsonData);
		}
		
		/// <summary>
		/// Goes through the errorCode setter, so unrecognized codes become UnknownError.
		/// </summary>
		public TorvaDorError(int statusCode, string errorCode, string errorDescription) {
			this.statusCode = statusCode;
			this.errorCode = errorCode;
			this.errorDescription = errorDescription;
		}
		
		public TorvaDorError(int statusCode, ErrorType errorType, string errorDescription) {
			this.statusCode = statusCode;
			this.errorType = errorType;
			this.errorDescription = errorDescription;
		}
		
		/// <summary>
		/// Resets to defaults first, so a null jsonData yields status 0, UnknownError and an empty
		/// description. Otherwise each field is read with no presence check, which DataIsValid can
		/// supply beforehand.
		/// </summary>
		private void InitializeFromJson(JSONObject jsonData) {
			statusCode = 0;
			errorType = ErrorType.UnknownError;
			errorDescription = string.Empty;
			
			if(jsonData != null) {
				// The JSON number is cast to int, which drops any fractional part.
				statusCode = (int)jsonData.GetField(JSON_KEY_STATUS_CODE).n;
				errorCode = jsonData.GetField(JSON_KEY_ERROR_CODE).str;
				errorDescription = jsonData.GetField(JSON_KEY_ERROR_DESCRIPTION).str;
			}
		}
		
		public override string ToString() {
			return string.Format("[TorvaDorError: StatusCode={0}, errorType={1}, ErrorDescription={2}]", statusCode, errorType, errorDescription);
		}
		
		/// <summary>
		/// Returns true only when all three keys are present. The types of their values are not
		/// checked.
		/// </summary>
		public static bool DataIsValid(JSONObject jsonData) {
			return jsonData.HasField(JSON_KEY_STATUS_CODE)
				&& jsonData.HasField(JSON_KEY_ERROR_CODE)
				&& jsonData.HasField(JSON_KEY_ERROR_DESCRIPTION);
		}
	}
}
