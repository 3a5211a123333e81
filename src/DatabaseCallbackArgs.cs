/*
 * Holds the values passed between a database load or save and its callback: object counts,
 * database version, file name, object type and error code. Each counter starts at its type's
 * MaxValue and the type at NoType. currentObjectId points at an 8-byte unmanaged block, so it is
 * valid only from the constructor until Dispose frees it.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Duco;

namespace DucoUI
{
	//'/*----------------------------------------------  DatabaseCallbackArgs ------------------------------------------------'
	//'	The property and methods of the DatabaseCallbackArgs class

	internal class DatabaseCallbackArgs : IDisposable
	{
		private const long NullObjectId = 0xFFFFFFFFL;

		public UInt64 totalObjects;
		public UInt64 objectsOfThisType;
		public unsafe ObjectId* currentObjectId;
		public UInt32 databaseVersion;
		public string fileName;
		public TObjectType objectType;
		public int error;
		protected bool internalising;

		//'/*	----------------------------------------------- New ------------------------------------------------*/
		public DatabaseCallbackArgs([MarshalAs(UnmanagedType.U1)] bool newInternalising)
		{
			totalObjects = UInt64.MaxValue;
			objectsOfThisType = UInt64.MaxValue;
			databaseVersion = UInt32.MaxValue;
			fileName = "";
			objectType = TObjectType.NoType;
			error = 0;
			internalising = newInternalising;
			unsafe
			{
				// The block is written through a long pointer, so all 8 bytes are set to
				// NullObjectId before any callback can read them.
				currentObjectId = (ObjectId*)Marshal.AllocHGlobal(8);
				*(long*)currentObjectId = NullObjectId;
			}
		}

		//'/*	----------------------------------------------- Delete ------------------------------------------------*/
		private void Delete()
		{
			unsafe
			{
				// A second Delete finds the pointer null and returns without freeing again.
				if (currentObjectId != null)
				{
					*(long*)currentObjectId = NullObjectId;
					Marshal.FreeHGlobal((IntPtr)currentObjectId);
					currentObjectId = null;
				}
			}
			// Keeps this object reachable until the free above has finished.
			System.GC.KeepAlive(this);
		}

		//'/*	----------------------------------------------- Internalising ------------------------------------------------*/
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Internalising() => internalising;

		//'/*	----------------------------------------------- Dispose ------------------------------------------------*/
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// The disposing flag is ignored, so the unmanaged block is freed on every path that
			// reaches here.
			Delete();
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
			System.GC.KeepAlive(this);
		}
	}
}
