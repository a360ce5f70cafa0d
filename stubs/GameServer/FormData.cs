// Stands in for the PHP back end's request parsing ($_GET, $_POST, $_FILES): the fields of a query
// string, of an application/x-www-form-urlencoded body and of a multipart/form-data body (WWWForm
// fields and binary data such as uploaded XML records).
using System;
using System.Collections.Generic;
using System.Text;

internal class FormData
{
	internal class FilePart
	{
		public string Name;
		public string FileName;
		public string ContentType;
		public byte[] Data;
	}

	public Dictionary<string, string> Fields = new Dictionary<string, string>();
	public List<FilePart> Files = new List<FilePart>();

	public FilePart File(string name)
	{
		return Files.Find(f => f.Name == name);
	}

	public static FormData Parse(string query, string contentType, byte[] body)
	{
		FormData form = new FormData();
		// Query and body fields go into one dictionary, so a body field replaces a query field of
		// the same name; PHP keeps them apart in $_GET and $_POST.
		if (!string.IsNullOrEmpty(query))
			form.ParseUrlEncoded(query.TrimStart('?'));
		string type = contentType ?? string.Empty;
		if (type.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
			form.ParseMultipart(body, Parameter(type, "boundary"));
		else if (body.Length > 0)
			form.ParseUrlEncoded(Encoding.UTF8.GetString(body));
		return form;
	}

	void ParseUrlEncoded(string text)
	{
		foreach (string pair in text.Split('&'))
		{
			if (pair.Length == 0)
				continue;
			int eq = pair.IndexOf('=');
			string key = eq < 0 ? pair : pair.Substring(0, eq);
			string value = eq < 0 ? string.Empty : pair.Substring(eq + 1);
			// Names stay as sent, where PHP turns dots and spaces in them into underscores.
			Fields[Unescape(key)] = Unescape(value);
		}
	}

	static string Unescape(string s)
	{
		return Uri.UnescapeDataString(s.Replace('+', ' '));
	}

	void ParseMultipart(byte[] body, string boundary)
	{
		if (string.IsNullOrEmpty(boundary))
			return;
		byte[] delimiter = Encoding.ASCII.GetBytes("--" + boundary);
		int pos = IndexOf(body, delimiter, 0);
		while (pos >= 0)
		{
			int start = pos + delimiter.Length;
			if (start + 1 < body.Length && body[start] == '-' && body[start + 1] == '-')
				break;   // closing delimiter
			int next = IndexOf(body, delimiter, start);
			if (next < 0)
				break;
			ReadPart(body, start, next);
			pos = next;
		}
	}

	void ReadPart(byte[] body, int start, int end)
	{
		// The part is CRLF, headers, CRLF CRLF, data, CRLF, then the next delimiter.
		if (start + 2 <= end && body[start] == '\r' && body[start + 1] == '\n')
			start += 2;
		int headerEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), start);
		if (headerEnd < 0 || headerEnd > end)
			return;
		string headers = Encoding.UTF8.GetString(body, start, headerEnd - start);
		int dataStart = headerEnd + 4;
		int dataEnd = end;
		if (dataEnd - 2 >= dataStart && body[dataEnd - 2] == '\r' && body[dataEnd - 1] == '\n')
			dataEnd -= 2;
		byte[] data = new byte[Math.Max(0, dataEnd - dataStart)];
		Array.Copy(body, dataStart, data, 0, data.Length);

		string disposition = null, partType = null;
		foreach (string line in headers.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
		{
			int colon = line.IndexOf(':');
			if (colon < 0)
				continue;
			string key = line.Substring(0, colon).Trim();
			string value = line.Substring(colon + 1).Trim();
			if (key.Equals("Content-Disposition", StringComparison.OrdinalIgnoreCase))
				disposition = value;
			else if (key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
				partType = value;
		}
		if (disposition == null)
			return;
		string name = Parameter(disposition, "name");
		string fileName = Parameter(disposition, "filename");
		if (fileName == null)
		{
			string encoded = Parameter(disposition, "filename*");
			if (encoded != null)
			{
				int quote = encoded.IndexOf("''", StringComparison.Ordinal);
				fileName = Uri.UnescapeDataString(quote >= 0 ? encoded.Substring(quote + 2) : encoded);
			}
		}
		if (name == null)
			return;
		if (fileName != null)
		{
			FilePart f = new FilePart();
			f.Name = name;
			f.FileName = fileName;
			f.ContentType = partType;
			f.Data = data;
			Files.Add(f);
		}
		else
		{
			Fields[name] = Encoding.UTF8.GetString(data);
		}
	}

	/// <summary>The value of `key=value` or `key="value"` in a header such as `form-data; name="x"`.</summary>
	static string Parameter(string header, string key)
	{
		foreach (string piece in header.Split(';'))
		{
			string p = piece.Trim();
			int eq = p.IndexOf('=');
			if (eq < 0 || !p.Substring(0, eq).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
				continue;
			string value = p.Substring(eq + 1).Trim();
			if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"')
				value = value.Substring(1, value.Length - 2);
			return value;
		}
		return null;
	}

	static int IndexOf(byte[] data, byte[] pattern, int from)
	{
		for (int i = from; i <= data.Length - pattern.Length; i++)
		{
			int j = 0;
			while (j < pattern.Length && data[i + j] == pattern[j])
				j++;
			if (j == pattern.Length)
				return i;
		}
		return -1;
	}
}
