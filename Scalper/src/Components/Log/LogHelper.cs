/*
 * Sets up NLog in code and routes the application's error messages and journal entries to two text
 * files. The static constructor builds two file targets with the same pipe-separated layout:
 * culture date, culture time, level, message and exception. It installs them as the process-wide
 * configuration before any member can run. The error methods write to the "error" logger and then
 * copy the plain message into the journal through Add, tagged with an icon. Add and the
 * transaction methods write pipe-separated records to the "log" logger.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using Microsoft.Win32;
using NLog;
using NLog.Config;
using NLog.Targets;
using System.Globalization;
using NLog.Layouts;
using Scalper.Connector;
using System.ComponentModel.DataAnnotations;

namespace Scalper.Components.Log
{
	/// <summary>
	/// Writes warnings and errors from the "error" logger to Errorlog.txt in the application
	/// folder, and the journal (events, transactions, replies) from the "log" logger to Log.txt
	/// beside it.
	/// </summary>
	public static class LogHelper
	{
		/// <summary>
		/// Set as the last step of the static constructor, so the journal copies in the error
		/// methods are written only after the configuration is installed.
		/// </summary>
		static bool isInitialized = false;

		#region Logger
		static readonly Logger errorlogger = LogManager.GetLogger("error");
		static readonly Logger logger = LogManager.GetLogger("log");

		static LogHelper()
		{
			string shortPattern = CultureInfo.CurrentCulture.
											 DateTimeFormat.
											 ShortDatePattern;
			string longPattern = CultureInfo.CurrentCulture.
											 DateTimeFormat.
											 LongTimePattern;

			var errorTarget = new FileTarget("ErrorLog");
			errorTarget.FileName = @"${basedir}/Errorlog.txt";
			// Colons in the long time pattern are escaped because an unescaped colon inside
			// ${date:format=...} would end the format option; for example "HH:mm:ss" becomes
			// "HH\:mm\:ss".
			errorTarget.Layout = "${date:format=" + shortPattern + "}|" +
								 "${date:format=" + longPattern.Replace(":", @"\:") + "}|" +
								 "${level}|${message}|${exception:format=tostring}";
			// The file is opened and closed around each write rather than held open between
			// writes.
			errorTarget.KeepFileOpen = false;

			// The journal beside it, in the same layout (its exception field stays empty).
			var logTarget = new FileTarget("Log");
			logTarget.FileName = @"${basedir}/Log.txt";
			logTarget.Layout = errorTarget.Layout;
			logTarget.KeepFileOpen = false;

			var config = new LoggingConfiguration();
			config.AddTarget(errorTarget);
			config.AddTarget(logTarget);
			// Logger "error" at Warn and above goes to Errorlog.txt, logger "log" at every level to
			// Log.txt; messages to other loggers are discarded because this configuration replaces
			// any earlier one.
			config.LoggingRules.Add(new LoggingRule("error", LogLevel.Warn, errorTarget));
			config.LoggingRules.Add(new LoggingRule("log", LogLevel.Trace, logTarget));
			LogManager.Configuration = config;
			isInitialized = true;
		}
		#endregion Logger

		#region Error logging
		public static void ErrorException(string message, Exception exception)
		{
			// The exception text goes only to Errorlog.txt; the journal gets the bare message.
			errorlogger.Error(exception, message);
			if (isInitialized)
				Add(message, LogIcon.Exception);
		}

		public static void WarnException(string message, Exception exception)
		{
			errorlogger.Warn(exception, message);
			if (isInitialized)
				Add(message, LogIcon.Exception);
		}

		public static void Error(string message)
		{
			errorlogger.Error(message);
			if (isInitialized)
				Add(message, LogIcon.Error);
		}

		/// <summary>
		/// Entries without an explicit event type are recorded as System events.
		/// </summary>
		public static void Add(string Мessage, LogIcon Icon = LogIcon.None)
		{
			if (isInitialized)
				Add(EventType.System, Мessage, Icon);
		}

		public static void Add(EventType eType, string Мessage, LogIcon Icon = LogIcon.None)
		{
			// Warning maps to Warn, Error and Exception map to Error, and any other icon (None
			// included) maps to Info.
			LogLevel level = Icon == LogIcon.Warning ? LogLevel.Warn
				: Icon == LogIcon.Error || Icon == LogIcon.Exception ? LogLevel.Error
				: LogLevel.Info;
			// The resulting line reads date|time|level|eventType|message|, with an empty exception
			// field.
			logger.Log(level, "{0}|{1}", eType, Мessage);
		}
		#endregion Error logging

        #region Transaction logging
        public static void AddTransaction(string Connector, TransOwner Owner, string Info, Dictionary<string, string> TransParams)
        {
            // Each parameter becomes "key=value", joined with "; ", so {ACTION: NEW_ORDER,
            // QUANTITY: 5} is written as "ACTION=NEW_ORDER; QUANTITY=5". An empty dictionary
            // leaves the field empty.
            var pairs = new List<string>();
            foreach (var p in TransParams)
                pairs.Add(p.Key + "=" + p.Value);
            logger.Info("Transaction|{0}|{1}|{2}|{3}", Connector, Owner, Info, string.Join("; ", pairs));
        }

        public static void AddTransactionReply(string Connector, double Latency, TransOwner Owner, ITransactionReply Reply)
        {
            // Placeholder {9} (ResultMsg) comes before {8} (latency), which is written with no
            // decimals, so 12.6 prints as "13 ms".
            logger.Info("TransReply|{0}|{1}|TRANS_ID={2}; ACTION={3}; STATUS={4}; ORDER_NUM={5}; CLASSCODE={6}; SECCODE={7}; RESULT_MSG={9}|{8:F0} ms",
                Connector, Owner, Reply.TransID, Reply.Action, Reply.Status, Reply.OrderNum, Reply.ClassCode, Reply.SecCode, Latency, Reply.ResultMsg);
        }
        
        #endregion Transaction logging
	}
}
