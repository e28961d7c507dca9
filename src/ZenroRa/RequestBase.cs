/*
 * Base for API requests: a fixed method name plus parameters for each request.
 */
using System.Collections.Generic;

namespace ZenroRa
{
	public abstract class RequestBase
	{
		public RequestBase(string name) { this.name = name; }
		
		private string name;
		public string GetName() { return this.name; }
		public abstract Dictionary<string, string> GetParams();
	}
}
