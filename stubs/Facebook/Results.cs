// Stands in for the Facebook SDK's results (IResult, IShareResult, ILoginResult).
using System.Collections.Generic;

namespace Facebook.Unity {
	public interface IResult {
		string Error { get; }
		bool Cancelled { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}

	public interface IShareResult : IResult {
	}

	public interface ILoginResult : IResult {
	}

	internal class Result : IShareResult, ILoginResult {
		public string Error { get; set; }
		public bool Cancelled { get; set; }
		/// <summary>
		/// Always empty here; the SDK fills it from the response.
		/// </summary>
		public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
	}
}
