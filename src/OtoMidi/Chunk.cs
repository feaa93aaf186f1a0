/*
 * Base for file chunks, holding an index, raw id bytes and a length; IdString turns each id byte
 * into one char, so "MThd" bytes print as MThd.
 */
using System;
using System.Linq;

namespace OtoMidi {
public abstract class Chunk {
	public int Index;
	public readonly byte[] Id;
	public uint Length;

	protected Chunk( int index, byte[] id, uint length ) {
		Index = index;
		Id = id;
		Length = length;
	}

	public string IdString { get { return Id.Aggregate(string.Empty, (str,b)=>str+(char)b); } }
	
	public override string ToString() { return "<chunk id=\"" + IdString + "\" length=" + Length + ">"; }
}
}
