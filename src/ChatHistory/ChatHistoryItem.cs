/*
 * Holds one chat history entry as a tagged value: each constructor records the kind and fills only
 * the matching field, so GetItemType tells which getter holds real data.
 */
using System;

namespace ChatHistory
{
	internal class ChatHistoryItem
	{
		/// <summary>
		/// Set once by a constructor; no member changes it afterwards.
		/// </summary>
		private ChatHistoryItemType itemType;

		private string text;

		private DateTime date;

		private SipPhone.Common.Chat.ChatMessage message;

		public ChatHistoryItem(string text)
		{
			itemType = ChatHistoryItemType.Text;
			this.text = text;
		}

		/// <summary>
		/// A date entry leaves text and message null, so GetText and GetMessage return null for it.
		/// </summary>
		public ChatHistoryItem(DateTime date)
		{
			itemType = ChatHistoryItemType.Date;
			this.date = date;
		}

		/// <summary>
		/// A message entry leaves date at DateTime's default value.
		/// </summary>
		public ChatHistoryItem(SipPhone.Common.Chat.ChatMessage message)
		{
			itemType = ChatHistoryItemType.Message;
			this.message = message;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ChatHistoryItemType GetItemType()
		{
			return itemType;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string GetText()
		{
			return text;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DateTime GetDate()
		{
			return date;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SipPhone.Common.Chat.ChatMessage GetMessage()
		{
			return message;
		}
	}
}
