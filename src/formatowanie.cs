/*
 * Compresses a texture into a bit stream and decodes it back; pressing F runs both and logs the
 * encoded bit count against the raw size. Push stages bits most significant first in q, Flush
 * moves them to output and adds them to size, and GetNextBits reads output in the same order, so a
 * decode must follow an encode. After width, height and four channel depths, each of the 32 bit
 * planes of the packed RGBA value is cut into 1024-pixel blocks, each run-length coded or sent
 * raw.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

class formatowanie : MonoBehaviour {
	public Texture2D t1;
	int size;
	int bitCounter;
	Queue<bool> q = new Queue<bool>();
	Queue<bool> output = new Queue<bool>();

	void Push(int bitCount, uint num){
		for (int i = bitCount - 1; i >= 0; i--) {
			q.Enqueue((num & (1 << i)) != 0);
		}
		bitCounter += bitCount;
	}

	void ResetBitCounter(){
		bitCounter = 0;
	}

	void ClearBuffer(){
		while(q.Count > 0){
			q.Dequeue();
		}
		ResetBitCounter();
	}

	void Flush(bool db){
		size += q.Count;
		while (q.Count > 0) {
			output.Enqueue(q.Peek());
			q.Dequeue();
		}
		ResetBitCounter();
	}

	/// <summary>
	/// Packs r, g, b and a as bytes with red highest, scaling by 256 and capping at 255, so 1.0
	/// gives 255 and 0.5 gives 128.
	/// </summary>
	uint GetIntColor(Color c){
		uint o = (uint)Mathf.Min(c.r * 256, 255);
		o *= 256;
		o += (uint)Mathf.Min(c.g * 256, 255);
		o *= 256;
		o += (uint)Mathf.Min(c.b * 256, 255);
		o *= 256;
		o += (uint)Mathf.Min(c.a * 256, 255);
		return o;
	}

	Color ColorFromInt(uint n){
		Color o = Color.white;
		uint k = n % 256;
		// Dividing by 256 means a stored 255 comes back as about 0.996, not 1.
		o.a = (float)k / 256;
		n /= 256;
		k = n % 256;
		o.b = (float)k / 256;
		n /= 256;
		k = n % 256;
		o.g = (float)k / 256;
		n /= 256;
		k = n;
		o.r = (float)k / 256;
		return o;
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.F)) {
			Debug.Log(EncodeToFormat(t1));
			DecodeFromFormat();
		}
	}

	uint GetNextBits(int bitNum){
		uint o = 0;
		for (int i = 0; i < bitNum; i++) {
			o<<=1;
			if(output.Peek()) o++;
			output.Dequeue();
		}
		return o;
	}

	void DecodeFromFormat(){
		// Arguments evaluate left to right, so width is read before height, matching the push
		// order.
		Texture2D texOut = new Texture2D((int)GetNextBits(32), (int)GetNextBits(32));
		GetNextBits(8);
		GetNextBits(8);
		GetNextBits(8);
		GetNextBits(8);
		uint size = (uint)(texOut.width * texOut.height);
		uint realSize = size;
		// Pads the pixel count to whole 1024-pixel blocks: 100 by 100 gives 10000, padded to
		// 10240, which is ten blocks.
		if(size % 1024 != 0) 	realSize = size - (size % 1024) + 1024;
		uint[] v = new uint[realSize];
		for(int i = 0; i < realSize; i++){ v[i] = 0;}
		for(int i = 0; i < 32; i++){
			for(int j = 0; j < realSize / 1024; j++){
				// A block header of 1 means run-length coded, and 0 means 1024 raw bits.
				uint type = GetNextBits(1);
				if(type == 1){
					uint blockSize = 0;
					uint value = 0;
					for(int p = j * 1024; p != j * 1024 + 1024; p++){
						if(blockSize == 0){
							// Run codes: 0 and then a value is one pixel; 10 takes a 4-bit length
							// and 11 an 8-bit one, each followed by the value.
							if(GetNextBits(1) == 1){
								if(GetNextBits(1) == 1){
									blockSize = GetNextBits(8);
								}
								else{
									blockSize = GetNextBits(4);
								}
								value = GetNextBits(1);
							}
							else{
								blockSize = 1;
								value = GetNextBits(1);
							}
						}
						v[p] +=  ((value) * ((uint)1 << (i & 31)));
						blockSize--;
					}
				}
				else{
					for(int p = 0; p < 1024; p++){
						v[j * 1024 + p] += GetNextBits(1) * ((uint)1 << (i & 31));
					}
				}
			}
		}
		for(int i = 0; i < size; i++){
			texOut.SetPixel(i % texOut.width, i / texOut.width, ColorFromInt(v[i]));
		}
		texOut.Apply ();
		t1 = texOut;
	}
	
	string EncodeToFormat(Texture2D t){
		Push(32, (uint)t.width);
		Push(32, (uint)t.height);
		Push(8, 8); //red, currently 8 bits per channel are supported.
		Push(8, 8); //green
		Push(8, 8); //blue
		Push(8, 8); //alpha
		Flush(true);
		uint size = (uint)(t.width * t.height);
		uint realSize = size;
		if(size % 1024 != 0) 	realSize = size - (size % 1024) + 1024;
		uint[] v = new uint[realSize];
		for(int i = 0; i < size; i++){ 
			v[i] = GetIntColor(t.GetPixel(i % t.width, i / t.width));
		}
		for(int i = 0; i < 32; i++){
			for(int j = 0; j < realSize / 1024; j++){
				ResetBitCounter();
				Push(1, 1);
				int p = j * 1024 + 1;
				uint val = (uint)(v[p - 1] & (1 << i)) >> (i);
				uint blockSize = 1;
				// One step past the block, a value unlike the last closes its final run.
				while(p <= (j + 1) * 1024){
					uint tmp = p < (j + 1) * 1024 ? (uint)(v[p] & (1 << i)) >> (i) : 1 - val;
					// A run is also cut at 255, the largest 8-bit length.
					if(tmp != val || p == j * 1024 + 1023 || blockSize == 255){
						// Runs of one or two pixels cost two bits per pixel, which is shorter than
						// the seven bits of the 4-bit form.
						if(blockSize < 3){
							for(int q = 0; q < blockSize; q++){
								Push(1, 0);
								Push(1, val);
							}
						}
						else if(blockSize < 16){
							Push(2, 2);
							Push(4, blockSize);
							Push (1, val);
						}
						else{
							Push (2, 3);
							Push (8, blockSize);
							Push (1, val);
						}
						blockSize = 0;
					}
					p++;
					val = tmp;
					blockSize++;
				}
				// Over 1025 bits, the run-length code is longer than a header bit plus 1024 raw
				// bits, so the staged code is dropped and the raw form is written.
				if(bitCounter > 1025){
					ClearBuffer ();
					Push(1, 0);
					for(int n = 0; n < 1024; n++){
						Push(1, (uint)(v[j * 1024 + n] & (1 << i)) >> (i));
					}
					Flush(false);
				}
				else{
					Flush (false);
				}


			}
		}
		Debug.Log (output.Count);
		// Size is a field, so it keeps growing across presses.
		return this.size + " vs " + t.width * t.height * 32;
	}
}
