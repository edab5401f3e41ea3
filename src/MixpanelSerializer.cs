/*
 * Sends analytics events to Mixpanel's HTTP track endpoint. EventQueueFire drains the pending
 * queue and schedules each event on the thread pool. On that worker thread GetURL adds the token,
 * serializes the properties through the delegate, wraps them with the event name as JSON,
 * Base64-encodes and URL-escapes the result, and WebRequestSendEvent makes the request.
 */
using System;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

public delegate string MixpanelSerializer(Dictionary<string, string> data);

public class MixpanelImplementation : AnalyticsImplementation
{
	string mixpanelToken;
	MixpanelSerializer mixpanelSerializer;

	readonly string mixpanelRoot = @"http://api.mixpanel.com/track/?ip=1&data=";

	public MixpanelImplementation(AnalyticsManager parent, AnalyticInterface validInterfaces, string token, MixpanelSerializer serializer)
		: base(parent, validInterfaces)
	{
		mixpanelToken = token;
		mixpanelSerializer = serializer;
	}

	//Good read on how this stuff is encoded
	//http://en.wikipedia.org/wiki/Base64
	private static byte[] base64EncodingTable = Encoding.ASCII.GetBytes("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/");
	
	protected override void EventQueueFire(Queue<AnalyticEvent> queue)
	{
		if (queue.Count > 0)
		{
			FireEvents(queue);
		}
	}

	void FireEvents(Queue<AnalyticEvent> queue)
	{
		if (queue == null)
		{
			return;
		}

		// Dequeuing empties the caller's queue, so each event is scheduled exactly once.
		while (queue.Count > 0)
		{
			AnalyticEvent analyticEvent = queue.Dequeue();

			SendEventAsync(analyticEvent);
		}
	}

	void SendEventAsync(AnalyticEvent aEvent)
	{
		// The URL is built on the worker thread, so the serializer delegate runs off the calling
		// thread.
		System.Threading.ThreadPool.QueueUserWorkItem(
			state =>
			{
				string url = GetURL(aEvent);
				WebRequestSendEvent(url);
			}
		);
	}

	private static byte[] GetBase64(byte[] data, int offset, int size)
	{
		const int CHAR_BYTE_COUNT = 3;

		byte[] base64;

		// Rounds up to whole 3-byte groups of 4 characters each; for size 4 this gives 4*(6/3)=8.
		int base64BytesRequired = 4 * ((size  + 2) / CHAR_BYTE_COUNT);
		int base64Index = 0;

		base64 = new byte[base64BytesRequired];

		uint word1, word2, word3;

		// Bytes in complete groups; for size 4 this is 3. The count is measured from zero, so it
		// matches the loop only when offset is 0, which is what GetURL passes.
		int extractedSize = size - size % CHAR_BYTE_COUNT;

		while (offset < extractedSize)
		{              
			word1 = data[offset++];
			word2 = data[offset++];
			word3 = data[offset++];
    
			// Concatenate the 3 bytes and then break them into their original 6 bit parts since 3 bytes is 24 bits
			// this also converts it to the 4 bytes that we need
			uint quadWord = ((word1 << 16) + (word2 << 8) + word3);
    
			base64[base64Index++] = base64EncodingTable[(int)((quadWord >> 18) & 63)];
			base64[base64Index++] = base64EncodingTable[(int)((quadWord >> 12) & 63)];
			base64[base64Index++] = base64EncodingTable[(int)((quadWord >> 6) & 63)];
			base64[base64Index++] = base64EncodingTable[(int)(quadWord & 63)];
		}

		// Encode the bytes left over, if any
		if (extractedSize < size)
		{
			// A missing second byte is treated as zero.
			word1 = offset < size ? data[offset++] : (byte)0;
        	word2 = offset < size ? data[offset++] : (byte)0;
			word3 = 0;

			uint quadWord = ((word1 << 16) + (word2 << 8) + word3);

			base64[base64Index++] = base64EncodingTable[(int)((quadWord >> 18) & 63)];
			base64[base64Index++] = base64EncodingTable[(int)((quadWord >> 12) & 63)];
			base64[base64Index++] = base64EncodingTable[(int)((quadWord >> 6) & 63)];
			base64[base64Index++] = base64EncodingTable[(int)(quadWord & 63)];

			extractedSize = size % CHAR_BYTE_COUNT;

			// then add the padding and exit
			base64[base64Index - 1] = (byte)'=';

			// For one leftover byte such as 77, "TQAA" becomes "TQ=="; for two leftover bytes,
			// only the last character is replaced.
			if (extractedSize == 1)
			{
				base64[base64Index - 2] = (byte)'=';
			}
		}

		return base64;
	}

	string GetURL(AnalyticEvent aEvent)
	{
		// Dictionary.Add throws if the token key is already present.
		aEvent.data.Add(AnalyticsKeys.TOKEN, mixpanelToken);

		string dataSection = mixpanelSerializer(aEvent.data);

		StringBuilder builder = new StringBuilder(512);

		// The serialized text is inserted as the value of "properties", so it must be a JSON
		// object.
		builder.Append("{\"event\":\"");
		builder.Append(aEvent.name);
		builder.Append("\",\"properties\":");
		builder.Append(dataSection);
		builder.Append("}");

		// Encoding.ASCII turns any non-ASCII character into '?'.
		byte[] ascii = Encoding.ASCII.GetBytes(builder.ToString());
		byte[] data = GetBase64(ascii, 0, ascii.Length);

		// The Base64 bytes are all ASCII, so decoding them as UTF-8 yields the same text;
		// EscapeDataString then percent-encodes '+', '/' and '='.
		return mixpanelRoot + Uri.EscapeDataString(Encoding.UTF8.GetString(data));
	}
	
	void WebRequestSendEvent(string url)
	{
		try
		{
			System.Net.WebRequest request = System.Net.WebRequest.Create(url);
			// The response is only awaited and closed, not read; any failure is logged and the
			// event is dropped.
			request.GetResponse().Close();
		}
		catch (Exception ex)
		{
			Debug.Log(ex);
		}
	}
}
