using System;
using System.Net;
using UnityEngine;


// RalroRoWebClient : With extended functionalities to enable async calls , GZIP compression

public class RalroRoWebClient : WebClient
{
	// these two properties are used ONLY with UploadStringAsync function , otherwise both should be false
	public volatile bool IsDone; // indicates if the request is DONE
	public string Response; // response recieved from server when IsDone == true

	//These properties are sometimes needed when we want to download (big)STUFF
	//So we can pass values into the generic delegates as closures.

	//Download operation data
	public long bytesReceived;
	public long totalBytes;
	public byte[] data;

	//Errors that may have occured while downloading
	public Exception error;

	//Get progress in range of 0 to 1
	public float progress {
		// Stays 0 until a size is known; a zero or negative total gives 0 rather than a division
		// by zero.
		get { return totalBytes <= 0 ? 0f : ((float)bytesReceived / (float)totalBytes); }
	}

	// Use GZip by default
	protected override WebRequest GetWebRequest(Uri address) {
		var result = (HttpWebRequest)base.GetWebRequest(address);
		// Requests advertise and unpack GZip, so data and Response hold the decompressed body.
		result.AutomaticDecompression = DecompressionMethods.GZip;
		return result;
	}

	//Clear out the WebClient memory manually
	protected override void Dispose(bool release_all) {
		base.Dispose(release_all);
		data = null;
		error = null;
	}

	//Uploading shorthand
	public void UploadStringAsync(string address, string method, string data ) {
		// Each call adds another handler; reusing one client stacks them, and the client disposes
		// itself once the upload finishes.
		UploadStringCompleted += ( object sender, UploadStringCompletedEventArgs args ) => {
			Response = ( args.Error == null && !args.Cancelled ) ? args.Result : null;
			IsDone = true;
			Dispose();
		};
		UploadStringAsync( new Uri( address ), method, data );
	}

	//Download shorthand
	public void Download(string address) {
		IsDone = false;
		error = null;

		//Keep track of progress
		DownloadProgressChanged += ( o, e ) => {
			totalBytes = e.TotalBytesToReceive;
			bytesReceived = e.BytesReceived;
		};

		//Capture web-result as closure, set values so anyone can access it
		DownloadDataCompleted += ( object sender, DownloadDataCompletedEventArgs e ) => {
			// error and data are set before IsDone, so a poller that sees IsDone also sees them.
			error = e.Error;
			data = ( e.Error == null && !e.Cancelled ) ? e.Result : null;
			IsDone = true;
		};
		DownloadDataAsync( new Uri( address ) );
	}

	//Download shorthand
	public void DownloadString(string address) {
		Debug.Log(DownloadString(new Uri(address)));
	}

}
