/*
 * Lazily turns byte slices of one shared UTF-8 buffer into strings and keeps each result in a slot
 * array so it is decoded only once. Every numbered accessor reads its own slot of CachedStrings
 * first. When that slot is still null, the accessor calls DecodeAndCache with three constants: the
 * slot index, a byte offset into EncodedBytes and a byte length. DecodeAndCache decodes the slice,
 * stores it in that slot and returns it. Both static arrays must be assigned before the first
 * accessor runs. The accessors share no other state, so callers may invoke them in any order and
 * any number of times.
 */
namespace App.Localization
{
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal partial class StringTable
    {
        /// <summary>
        /// Concatenated UTF-8 bytes for every entry, with no separators; each accessor names its
        /// slice only by offset and length. It must be non-null and at least 5699 bytes long,
        /// because the last slice starts at 5697 and is 2 bytes long (5697 + 2 = 5699). The field
        /// is writable. If it is replaced after some entries were decoded, those entries keep
        /// returning their old cached text, while entries not yet decoded read from the new array.
        /// </summary>
        internal static byte[] EncodedBytes;

        /// <summary>
        /// Memo slots indexed by entry id, where null means "not decoded yet". The highest id used
        /// is 375, so the array needs at least 376 elements or the slot read throws
        /// IndexOutOfRangeException. Assigning a fresh all-null array makes every accessor decode
        /// again on its next call. A non-null value written into a slot by other code is returned
        /// as-is, and EncodedBytes is never consulted for it.
        /// </summary>
        internal static string[] CachedStrings;

        /// <summary>
        /// The shared slow path behind every accessor. Offset and length count bytes, not
        /// characters. Nothing is validated here: GetString throws ArgumentNullException when
        /// EncodedBytes is null, and ArgumentOutOfRangeException when offset or length is negative
        /// or offset + length runs past the array end. When it throws, nothing is stored, so each
        /// later call to that accessor retries and throws again. The id must equal the caller's
        /// slot index, or the result lands in another entry's slot and the caller never sees a
        /// cache hit.
        /// </summary>
        private static string DecodeAndCache(int id, int offset, int length)
        {
            // Encoding.UTF8 substitutes U+FFFD for malformed input instead of throwing. A slice
            // whose bounds cut through a multi-byte sequence therefore yields replacement
            // characters, not an exception. The resulting string never has more UTF-16 chars than
            // the slice has bytes. For example, 8 bytes holding two 3-byte characters and two
            // ASCII letters decode to 4 chars.
            string value = global::System.Text.Encoding.UTF8.GetString(EncodedBytes, offset, length);
            // The store must happen before returning, so that the next call finds a non-null slot
            // and skips decoding. There is no lock. Two threads that both see null will each
            // decode and each store equal text. The slot then keeps whichever write came last, and
            // the two callers may hold different string instances with equal contents.
            CachedStrings[id] = value;
            // Returns the very instance just stored, so the first caller and every later
            // single-threaded caller receive the same reference.
            return value;
        }

        /// <summary>
        /// Each accessor has the same shape: a slot read plus a null-coalescing fallback, so only
        /// the first call allocates. The three literals in each body must stay in step with the
        /// byte layout of EncodedBytes. Changing one slice's length without moving the offsets of
        /// the entries after it shifts those entries onto the wrong bytes.
        /// </summary>
        public static string StringAt0()
        {
            // The first entry starts at the buffer start. It covers bytes 0 through 14, which is
            // 15 bytes, so the next entry begins at 0 + 15 = 15.
            return CachedStrings[0] ?? DecodeAndCache(0, 0, 15);
        }

        public static string StringAt1()
        {
            // Starts exactly where entry 0 ends (0 + 15 = 15) and spans 16 bytes, covering bytes
            // 15 through 30. Slices are laid end to end, so each offset equals the previous offset
            // plus the previous length.
            return CachedStrings[1] ?? DecodeAndCache(1, 15, 16);
        }

        public static string StringAt2()
        {
            // Bytes 31 through 68. The 38-byte length puts the next free byte at 31 + 38 = 69,
            // which is where entry 3 begins.
            return CachedStrings[2] ?? DecodeAndCache(2, 31, 38);
        }

        public static string StringAt3()
        {
            // Bytes 69 through 77 (69 + 9 = 78, the offset of entry 4). A 9-byte slice may decode
            // to fewer than 9 characters when it contains multi-byte sequences.
            return CachedStrings[3] ?? DecodeAndCache(3, 69, 9);
        }

        public static string StringAt4()
        {
            return CachedStrings[4] ?? DecodeAndCache(4, 78, 15);
        }

        public static string StringAt5()
        {
            return CachedStrings[5] ?? DecodeAndCache(5, 93, 8);
        }

        public static string StringAt6()
        {
            return CachedStrings[6] ?? DecodeAndCache(6, 101, 5);
        }

        public static string StringAt7()
        {
            return CachedStrings[7] ?? DecodeAndCache(7, 106, 6);
        }

        public static string StringAt8()
        {
            // Follows entry 7, which starts at 106 with 6 bytes, so this entry begins at 106 + 6 =
            // 112 and covers bytes 112 through 117.
            return CachedStrings[8] ?? DecodeAndCache(8, 112, 6);
        }

        public static string StringAt9()
        {
            return CachedStrings[9] ?? DecodeAndCache(9, 118, 12);
        }

        public static string StringAt10()
        {
            return CachedStrings[10] ?? DecodeAndCache(10, 130, 9);
        }

        public static string StringAt11()
        {
            return CachedStrings[11] ?? DecodeAndCache(11, 139, 10);
        }

        public static string StringAt12()
        {
            return CachedStrings[12] ?? DecodeAndCache(12, 149, 8);
        }

        public static string StringAt13()
        {
            return CachedStrings[13] ?? DecodeAndCache(13, 157, 18);
        }

        public static string StringAt14()
        {
            // Bytes 175 through 184. Entry 15 then starts at 175 + 10 = 185.
            return CachedStrings[14] ?? DecodeAndCache(14, 175, 10);
        }

        public static string StringAt15()
        {
            return CachedStrings[15] ?? DecodeAndCache(15, 185, 11);
        }

        public static string StringAt16()
        {
            return CachedStrings[16] ?? DecodeAndCache(16, 196, 10);
        }

        public static string StringAt17()
        {
            // Follows entry 16, which starts at 196 with 10 bytes, so this entry begins at 206 and
            // takes 4 bytes, ending before 210.
            return CachedStrings[17] ?? DecodeAndCache(17, 206, 4);
        }

        public static string StringAt18()
        {
            return CachedStrings[18] ?? DecodeAndCache(18, 210, 6);
        }

        public static string StringAt19()
        {
            return CachedStrings[19] ?? DecodeAndCache(19, 216, 4);
        }

        public static string StringAt20()
        {
            return CachedStrings[20] ?? DecodeAndCache(20, 220, 5);
        }

        public static string StringAt21()
        {
            // Bytes 225 through 231. The following entry 22 starts at 225 + 7 = 232.
            return CachedStrings[21] ?? DecodeAndCache(21, 225, 7);
        }

        public static string StringAt22()
        {
            // A 20-byte slice from 232, so entry 23 begins at 252. Like every accessor, it touches
            // EncodedBytes only on the call that finds its slot null.
            return CachedStrings[22] ?? DecodeAndCache(22, 232, 20);
        }

        public static string StringAt23()
        {
            return CachedStrings[23] ?? DecodeAndCache(23, 252, 7);
        }

        public static string StringAt24()
        {
            return CachedStrings[24] ?? DecodeAndCache(24, 259, 7);
        }

        public static string StringAt25()
        {
            return CachedStrings[25] ?? DecodeAndCache(25, 266, 5);
        }

        public static string StringAt26()
        {
            return CachedStrings[26] ?? DecodeAndCache(26, 271, 11);
        }

        public static string StringAt27()
        {
            // Bytes 282 through 293, and 282 + 12 = 294 is the single-byte slot of entry 28.
            return CachedStrings[27] ?? DecodeAndCache(27, 282, 12);
        }

        public static string StringAt28()
        {
            // A one-byte slice at 294. It decodes to one ASCII character if that byte is below
            // 0x80. Otherwise it decodes to a lone U+FFFD, because a single byte of 0x80 or above
            // is never complete UTF-8.
            return CachedStrings[28] ?? DecodeAndCache(28, 294, 1);
        }

        public static string StringAt29()
        {
            return CachedStrings[29] ?? DecodeAndCache(29, 295, 7);
        }

        public static string StringAt30()
        {
            return CachedStrings[30] ?? DecodeAndCache(30, 302, 6);
        }

        public static string StringAt31()
        {
            // Three bytes at 308 through 310. Depending on the bytes, this is one to three
            // characters: for example, one 3-byte sequence gives 1 char, and three ASCII bytes
            // give 3.
            return CachedStrings[31] ?? DecodeAndCache(31, 308, 3);
        }

        public static string StringAt32()
        {
            return CachedStrings[32] ?? DecodeAndCache(32, 311, 11);
        }

        public static string StringAt33()
        {
            return CachedStrings[33] ?? DecodeAndCache(33, 322, 6);
        }

        public static string StringAt34()
        {
            return CachedStrings[34] ?? DecodeAndCache(34, 328, 7);
        }

        public static string StringAt35()
        {
            return CachedStrings[35] ?? DecodeAndCache(35, 335, 8);
        }

        public static string StringAt36()
        {
            // Bytes 343 through 350. The end, 343 + 8 = 351, is the offset shared by the next two
            // entries.
            return CachedStrings[36] ?? DecodeAndCache(36, 343, 8);
        }

        public static string StringAt37()
        {
            // A zero-length slice. GetString returns an empty string, which is not null, so it is
            // stored and the ?? short-circuits on every later call just as for longer entries.
            // Offset 351 still has to lie within EncodedBytes, or the range check fails even
            // though no bytes are read.
            return CachedStrings[37] ?? DecodeAndCache(37, 351, 0);
        }

        public static string StringAt38()
        {
            // Starts at 351, the same offset as entry 37, because a zero-length slice consumes no
            // bytes. It covers bytes 351 through 361, and the next entry follows at 362.
            return CachedStrings[38] ?? DecodeAndCache(38, 351, 11);
        }

        public static string StringAt39()
        {
            // The single byte at 362. Entry 40 starts right after it, at 363.
            return CachedStrings[39] ?? DecodeAndCache(39, 362, 1);
        }

        public static string StringAt40()
        {
            // Bytes 363 through 391. 363 + 29 = 392 is the offset of entry 41.
            return CachedStrings[40] ?? DecodeAndCache(40, 363, 29);
        }

        public static string StringAt41()
        {
            return CachedStrings[41] ?? DecodeAndCache(41, 392, 12);
        }

        public static string StringAt42()
        {
            // A 33-byte slice from 404, so entry 43 starts at 404 + 33 = 437.
            return CachedStrings[42] ?? DecodeAndCache(42, 404, 33);
        }

        public static string StringAt43()
        {
            return CachedStrings[43] ?? DecodeAndCache(43, 437, 7);
        }

        public static string StringAt44()
        {
            return CachedStrings[44] ?? DecodeAndCache(44, 444, 7);
        }

        public static string StringAt45()
        {
            return CachedStrings[45] ?? DecodeAndCache(45, 451, 7);
        }

        public static string StringAt46()
        {
            // The first of a run of short slices: entries 46 through 52 sit at 458, 460, 462, 465,
            // 467, 469 and 471. All are 2 bytes except entry 48, which is 3 bytes. The run ends at
            // 473, where entry 53 starts.
            return CachedStrings[46] ?? DecodeAndCache(46, 458, 2);
        }

        public static string StringAt47()
        {
            return CachedStrings[47] ?? DecodeAndCache(47, 460, 2);
        }

        public static string StringAt48()
        {
            // The one 3-byte slice in the run of 2-byte entries. It is why entry 49 starts at 465
            // rather than 464.
            return CachedStrings[48] ?? DecodeAndCache(48, 462, 3);
        }

        public static string StringAt49()
        {
            return CachedStrings[49] ?? DecodeAndCache(49, 465, 2);
        }

        public static string StringAt50()
        {
            return CachedStrings[50] ?? DecodeAndCache(50, 467, 2);
        }

        public static string StringAt51()
        {
            return CachedStrings[51] ?? DecodeAndCache(51, 469, 2);
        }

        public static string StringAt52()
        {
            return CachedStrings[52] ?? DecodeAndCache(52, 471, 2);
        }

        public static string StringAt53()
        {
            return CachedStrings[53] ?? DecodeAndCache(53, 473, 7);
        }

        public static string StringAt54()
        {
            return CachedStrings[54] ?? DecodeAndCache(54, 480, 6);
        }

        public static string StringAt55()
        {
            return CachedStrings[55] ?? DecodeAndCache(55, 486, 14);
        }

        public static string StringAt56()
        {
            return CachedStrings[56] ?? DecodeAndCache(56, 500, 2);
        }

        public static string StringAt57()
        {
            // Bytes 502 through 537. 502 + 36 = 538 is the offset of entry 58.
            return CachedStrings[57] ?? DecodeAndCache(57, 502, 36);
        }

        public static string StringAt58()
        {
            return CachedStrings[58] ?? DecodeAndCache(58, 538, 19);
        }

        public static string StringAt59()
        {
            return CachedStrings[59] ?? DecodeAndCache(59, 557, 5);
        }

        public static string StringAt60()
        {
            return CachedStrings[60] ?? DecodeAndCache(60, 562, 4);
        }

        public static string StringAt61()
        {
            return CachedStrings[61] ?? DecodeAndCache(61, 566, 4);
        }

        public static string StringAt62()
        {
            return CachedStrings[62] ?? DecodeAndCache(62, 570, 26);
        }

        public static string StringAt63()
        {
            // A 57-byte slice from 596, so entry 64 begins at 653.
            return CachedStrings[63] ?? DecodeAndCache(63, 596, 57);
        }

        public static string StringAt64()
        {
            return CachedStrings[64] ?? DecodeAndCache(64, 653, 11);
        }

        public static string StringAt65()
        {
            return CachedStrings[65] ?? DecodeAndCache(65, 664, 25);
        }

        public static string StringAt66()
        {
            return CachedStrings[66] ?? DecodeAndCache(66, 689, 23);
        }

        public static string StringAt67()
        {
            // Bytes 712 through 747, and entry 68 follows at 748.
            return CachedStrings[67] ?? DecodeAndCache(67, 712, 36);
        }

        public static string StringAt68()
        {
            return CachedStrings[68] ?? DecodeAndCache(68, 748, 9);
        }

        public static string StringAt69()
        {
            return CachedStrings[69] ?? DecodeAndCache(69, 757, 24);
        }

        public static string StringAt70()
        {
            return CachedStrings[70] ?? DecodeAndCache(70, 781, 9);
        }

        public static string StringAt71()
        {
            return CachedStrings[71] ?? DecodeAndCache(71, 790, 9);
        }

        public static string StringAt72()
        {
            return CachedStrings[72] ?? DecodeAndCache(72, 799, 4);
        }

        public static string StringAt73()
        {
            return CachedStrings[73] ?? DecodeAndCache(73, 803, 4);
        }

        public static string StringAt74()
        {
            return CachedStrings[74] ?? DecodeAndCache(74, 807, 4);
        }

        public static string StringAt75()
        {
            return CachedStrings[75] ?? DecodeAndCache(75, 811, 5);
        }

        public static string StringAt76()
        {
            return CachedStrings[76] ?? DecodeAndCache(76, 816, 4);
        }

        public static string StringAt77()
        {
            return CachedStrings[77] ?? DecodeAndCache(77, 820, 9);
        }

        public static string StringAt78()
        {
            return CachedStrings[78] ?? DecodeAndCache(78, 829, 10);
        }

        public static string StringAt79()
        {
            // A 31-byte slice from 839; 839 + 31 = 870 is the start of entry 80.
            return CachedStrings[79] ?? DecodeAndCache(79, 839, 31);
        }

        public static string StringAt80()
        {
            return CachedStrings[80] ?? DecodeAndCache(80, 870, 15);
        }

        public static string StringAt81()
        {
            return CachedStrings[81] ?? DecodeAndCache(81, 885, 24);
        }

        public static string StringAt82()
        {
            return CachedStrings[82] ?? DecodeAndCache(82, 909, 7);
        }

        public static string StringAt83()
        {
            return CachedStrings[83] ?? DecodeAndCache(83, 916, 22);
        }

        public static string StringAt84()
        {
            return CachedStrings[84] ?? DecodeAndCache(84, 938, 5);
        }

        public static string StringAt85()
        {
            return CachedStrings[85] ?? DecodeAndCache(85, 943, 24);
        }

        public static string StringAt86()
        {
            return CachedStrings[86] ?? DecodeAndCache(86, 967, 7);
        }

        public static string StringAt87()
        {
            return CachedStrings[87] ?? DecodeAndCache(87, 974, 29);
        }

        public static string StringAt88()
        {
            return CachedStrings[88] ?? DecodeAndCache(88, 1003, 13);
        }

        public static string StringAt89()
        {
            return CachedStrings[89] ?? DecodeAndCache(89, 1016, 30);
        }

        public static string StringAt90()
        {
            return CachedStrings[90] ?? DecodeAndCache(90, 1046, 14);
        }

        public static string StringAt91()
        {
            // Bytes 1060 through 1091. Entry 92 starts at 1092.
            return CachedStrings[91] ?? DecodeAndCache(91, 1060, 32);
        }

        public static string StringAt92()
        {
            return CachedStrings[92] ?? DecodeAndCache(92, 1092, 16);
        }

        public static string StringAt93()
        {
            return CachedStrings[93] ?? DecodeAndCache(93, 1108, 9);
        }

        public static string StringAt94()
        {
            return CachedStrings[94] ?? DecodeAndCache(94, 1117, 6);
        }

        public static string StringAt95()
        {
            return CachedStrings[95] ?? DecodeAndCache(95, 1123, 6);
        }

        public static string StringAt96()
        {
            // A one-byte slice at 1129. Entry 97 takes the next single byte at 1130, and entry 98
            // starts at 1131.
            return CachedStrings[96] ?? DecodeAndCache(96, 1129, 1);
        }

        public static string StringAt97()
        {
            return CachedStrings[97] ?? DecodeAndCache(97, 1130, 1);
        }

        public static string StringAt98()
        {
            return CachedStrings[98] ?? DecodeAndCache(98, 1131, 6);
        }

        public static string StringAt99()
        {
            return CachedStrings[99] ?? DecodeAndCache(99, 1137, 11);
        }

        public static string StringAt100()
        {
            // Bytes 1148 through 1150. It is decoded independently of its neighbours, so calling
            // it never decodes or caches entries 99 or 101.
            return CachedStrings[100] ?? DecodeAndCache(100, 1148, 3);
        }

        public static string StringAt101()
        {
            return CachedStrings[101] ?? DecodeAndCache(101, 1151, 4);
        }

        public static string StringAt102()
        {
            return CachedStrings[102] ?? DecodeAndCache(102, 1155, 6);
        }

        public static string StringAt103()
        {
            return CachedStrings[103] ?? DecodeAndCache(103, 1161, 21);
        }

        public static string StringAt104()
        {
            return CachedStrings[104] ?? DecodeAndCache(104, 1182, 12);
        }

        public static string StringAt105()
        {
            // A 78-byte slice from 1194, ending before 1272, where the largest entry begins.
            return CachedStrings[105] ?? DecodeAndCache(105, 1194, 78);
        }

        public static string StringAt106()
        {
            // The longest slice in the table: 266 bytes from 1272, ending before 1272 + 266 =
            // 1538. The decoded string holds at most 266 UTF-16 chars. Fewer is possible if it
            // contains multi-byte UTF-8 sequences.
            return CachedStrings[106] ?? DecodeAndCache(106, 1272, 266);
        }

        public static string StringAt107()
        {
            // Bytes 1538 through 1714; 1538 + 177 = 1715 is where entry 108 starts.
            return CachedStrings[107] ?? DecodeAndCache(107, 1538, 177);
        }

        public static string StringAt108()
        {
            // A 204-byte slice from 1715, so entry 109 begins at 1919.
            return CachedStrings[108] ?? DecodeAndCache(108, 1715, 204);
        }

        public static string StringAt109()
        {
            return CachedStrings[109] ?? DecodeAndCache(109, 1919, 15);
        }

        public static string StringAt110()
        {
            return CachedStrings[110] ?? DecodeAndCache(110, 1934, 13);
        }

        public static string StringAt111()
        {
            return CachedStrings[111] ?? DecodeAndCache(111, 1947, 9);
        }

        public static string StringAt112()
        {
            return CachedStrings[112] ?? DecodeAndCache(112, 1956, 11);
        }

        public static string StringAt113()
        {
            return CachedStrings[113] ?? DecodeAndCache(113, 1967, 6);
        }

        public static string StringAt114()
        {
            return CachedStrings[114] ?? DecodeAndCache(114, 1973, 7);
        }

        public static string StringAt115()
        {
            return CachedStrings[115] ?? DecodeAndCache(115, 1980, 9);
        }

        public static string StringAt116()
        {
            return CachedStrings[116] ?? DecodeAndCache(116, 1989, 6);
        }

        public static string StringAt117()
        {
            return CachedStrings[117] ?? DecodeAndCache(117, 1995, 6);
        }

        public static string StringAt118()
        {
            return CachedStrings[118] ?? DecodeAndCache(118, 2001, 6);
        }

        public static string StringAt119()
        {
            return CachedStrings[119] ?? DecodeAndCache(119, 2007, 6);
        }

        public static string StringAt120()
        {
            return CachedStrings[120] ?? DecodeAndCache(120, 2013, 7);
        }

        public static string StringAt121()
        {
            return CachedStrings[121] ?? DecodeAndCache(121, 2020, 9);
        }

        public static string StringAt122()
        {
            return CachedStrings[122] ?? DecodeAndCache(122, 2029, 9);
        }

        public static string StringAt123()
        {
            return CachedStrings[123] ?? DecodeAndCache(123, 2038, 6);
        }

        public static string StringAt124()
        {
            return CachedStrings[124] ?? DecodeAndCache(124, 2044, 3);
        }

        public static string StringAt125()
        {
            return CachedStrings[125] ?? DecodeAndCache(125, 2047, 4);
        }

        public static string StringAt126()
        {
            return CachedStrings[126] ?? DecodeAndCache(126, 2051, 12);
        }

        public static string StringAt127()
        {
            return CachedStrings[127] ?? DecodeAndCache(127, 2063, 15);
        }

        public static string StringAt128()
        {
            return CachedStrings[128] ?? DecodeAndCache(128, 2078, 16);
        }

        public static string StringAt129()
        {
            // Bytes 2094 through 2128. Entry 130 follows at 2129.
            return CachedStrings[129] ?? DecodeAndCache(129, 2094, 35);
        }

        public static string StringAt130()
        {
            return CachedStrings[130] ?? DecodeAndCache(130, 2129, 31);
        }

        public static string StringAt131()
        {
            return CachedStrings[131] ?? DecodeAndCache(131, 2160, 16);
        }

        public static string StringAt132()
        {
            return CachedStrings[132] ?? DecodeAndCache(132, 2176, 35);
        }

        public static string StringAt133()
        {
            return CachedStrings[133] ?? DecodeAndCache(133, 2211, 14);
        }

        public static string StringAt134()
        {
            // A 36-byte slice from 2225; 2225 + 36 = 2261 is the offset of entry 135.
            return CachedStrings[134] ?? DecodeAndCache(134, 2225, 36);
        }

        public static string StringAt135()
        {
            return CachedStrings[135] ?? DecodeAndCache(135, 2261, 17);
        }

        public static string StringAt136()
        {
            return CachedStrings[136] ?? DecodeAndCache(136, 2278, 7);
        }

        public static string StringAt137()
        {
            return CachedStrings[137] ?? DecodeAndCache(137, 2285, 6);
        }

        public static string StringAt138()
        {
            return CachedStrings[138] ?? DecodeAndCache(138, 2291, 16);
        }

        public static string StringAt139()
        {
            return CachedStrings[139] ?? DecodeAndCache(139, 2307, 14);
        }

        public static string StringAt140()
        {
            return CachedStrings[140] ?? DecodeAndCache(140, 2321, 12);
        }

        public static string StringAt141()
        {
            return CachedStrings[141] ?? DecodeAndCache(141, 2333, 6);
        }

        public static string StringAt142()
        {
            return CachedStrings[142] ?? DecodeAndCache(142, 2339, 14);
        }

        public static string StringAt143()
        {
            return CachedStrings[143] ?? DecodeAndCache(143, 2353, 17);
        }

        public static string StringAt144()
        {
            return CachedStrings[144] ?? DecodeAndCache(144, 2370, 25);
        }

        public static string StringAt145()
        {
            return CachedStrings[145] ?? DecodeAndCache(145, 2395, 17);
        }

        public static string StringAt146()
        {
            return CachedStrings[146] ?? DecodeAndCache(146, 2412, 6);
        }

        public static string StringAt147()
        {
            return CachedStrings[147] ?? DecodeAndCache(147, 2418, 18);
        }

        public static string StringAt148()
        {
            return CachedStrings[148] ?? DecodeAndCache(148, 2436, 6);
        }

        public static string StringAt149()
        {
            return CachedStrings[149] ?? DecodeAndCache(149, 2442, 19);
        }

        public static string StringAt150()
        {
            return CachedStrings[150] ?? DecodeAndCache(150, 2461, 10);
        }

        public static string StringAt151()
        {
            return CachedStrings[151] ?? DecodeAndCache(151, 2471, 7);
        }

        public static string StringAt152()
        {
            return CachedStrings[152] ?? DecodeAndCache(152, 2478, 6);
        }

        public static string StringAt153()
        {
            return CachedStrings[153] ?? DecodeAndCache(153, 2484, 16);
        }

        public static string StringAt154()
        {
            return CachedStrings[154] ?? DecodeAndCache(154, 2500, 6);
        }

        public static string StringAt155()
        {
            return CachedStrings[155] ?? DecodeAndCache(155, 2506, 26);
        }

        public static string StringAt156()
        {
            return CachedStrings[156] ?? DecodeAndCache(156, 2532, 30);
        }

        public static string StringAt157()
        {
            return CachedStrings[157] ?? DecodeAndCache(157, 2562, 14);
        }

        public static string StringAt158()
        {
            // Bytes 2576 through 2618, and entry 159 starts at 2619.
            return CachedStrings[158] ?? DecodeAndCache(158, 2576, 43);
        }

        public static string StringAt159()
        {
            return CachedStrings[159] ?? DecodeAndCache(159, 2619, 29);
        }

        public static string StringAt160()
        {
            return CachedStrings[160] ?? DecodeAndCache(160, 2648, 41);
        }

        public static string StringAt161()
        {
            return CachedStrings[161] ?? DecodeAndCache(161, 2689, 27);
        }

        public static string StringAt162()
        {
            // A 44-byte slice from 2716, so entry 163 begins at 2760.
            return CachedStrings[162] ?? DecodeAndCache(162, 2716, 44);
        }

        public static string StringAt163()
        {
            return CachedStrings[163] ?? DecodeAndCache(163, 2760, 30);
        }

        public static string StringAt164()
        {
            return CachedStrings[164] ?? DecodeAndCache(164, 2790, 43);
        }

        public static string StringAt165()
        {
            return CachedStrings[165] ?? DecodeAndCache(165, 2833, 29);
        }

        public static string StringAt166()
        {
            return CachedStrings[166] ?? DecodeAndCache(166, 2862, 8);
        }

        public static string StringAt167()
        {
            return CachedStrings[167] ?? DecodeAndCache(167, 2870, 2);
        }

        public static string StringAt168()
        {
            return CachedStrings[168] ?? DecodeAndCache(168, 2872, 4);
        }

        public static string StringAt169()
        {
            return CachedStrings[169] ?? DecodeAndCache(169, 2876, 5);
        }

        public static string StringAt170()
        {
            return CachedStrings[170] ?? DecodeAndCache(170, 2881, 18);
        }

        public static string StringAt171()
        {
            return CachedStrings[171] ?? DecodeAndCache(171, 2899, 4);
        }

        public static string StringAt172()
        {
            return CachedStrings[172] ?? DecodeAndCache(172, 2903, 6);
        }

        public static string StringAt173()
        {
            return CachedStrings[173] ?? DecodeAndCache(173, 2909, 8);
        }

        public static string StringAt174()
        {
            return CachedStrings[174] ?? DecodeAndCache(174, 2917, 9);
        }

        public static string StringAt175()
        {
            return CachedStrings[175] ?? DecodeAndCache(175, 2926, 5);
        }

        public static string StringAt176()
        {
            return CachedStrings[176] ?? DecodeAndCache(176, 2931, 12);
        }

        public static string StringAt177()
        {
            return CachedStrings[177] ?? DecodeAndCache(177, 2943, 11);
        }

        public static string StringAt178()
        {
            return CachedStrings[178] ?? DecodeAndCache(178, 2954, 20);
        }

        public static string StringAt179()
        {
            return CachedStrings[179] ?? DecodeAndCache(179, 2974, 13);
        }

        public static string StringAt180()
        {
            return CachedStrings[180] ?? DecodeAndCache(180, 2987, 6);
        }

        public static string StringAt181()
        {
            return CachedStrings[181] ?? DecodeAndCache(181, 2993, 5);
        }

        public static string StringAt182()
        {
            return CachedStrings[182] ?? DecodeAndCache(182, 2998, 5);
        }

        public static string StringAt183()
        {
            return CachedStrings[183] ?? DecodeAndCache(183, 3003, 11);
        }

        public static string StringAt184()
        {
            return CachedStrings[184] ?? DecodeAndCache(184, 3014, 25);
        }

        public static string StringAt185()
        {
            return CachedStrings[185] ?? DecodeAndCache(185, 3039, 3);
        }

        public static string StringAt186()
        {
            return CachedStrings[186] ?? DecodeAndCache(186, 3042, 6);
        }

        public static string StringAt187()
        {
            // Bytes 3048 through 3081. 3048 + 34 = 3082 is the start of entry 188.
            return CachedStrings[187] ?? DecodeAndCache(187, 3048, 34);
        }

        public static string StringAt188()
        {
            return CachedStrings[188] ?? DecodeAndCache(188, 3082, 18);
        }

        public static string StringAt189()
        {
            return CachedStrings[189] ?? DecodeAndCache(189, 3100, 34);
        }

        public static string StringAt190()
        {
            return CachedStrings[190] ?? DecodeAndCache(190, 3134, 18);
        }

        public static string StringAt191()
        {
            return CachedStrings[191] ?? DecodeAndCache(191, 3152, 29);
        }

        public static string StringAt192()
        {
            return CachedStrings[192] ?? DecodeAndCache(192, 3181, 13);
        }

        public static string StringAt193()
        {
            return CachedStrings[193] ?? DecodeAndCache(193, 3194, 9);
        }

        public static string StringAt194()
        {
            // A 68-byte slice from 3203, ending before 3271, where entry 195 begins.
            return CachedStrings[194] ?? DecodeAndCache(194, 3203, 68);
        }

        public static string StringAt195()
        {
            return CachedStrings[195] ?? DecodeAndCache(195, 3271, 13);
        }

        public static string StringAt196()
        {
            return CachedStrings[196] ?? DecodeAndCache(196, 3284, 9);
        }

        public static string StringAt197()
        {
            return CachedStrings[197] ?? DecodeAndCache(197, 3293, 11);
        }

        public static string StringAt198()
        {
            return CachedStrings[198] ?? DecodeAndCache(198, 3304, 12);
        }

        public static string StringAt199()
        {
            return CachedStrings[199] ?? DecodeAndCache(199, 3316, 11);
        }

        public static string StringAt200()
        {
            return CachedStrings[200] ?? DecodeAndCache(200, 3327, 14);
        }

        public static string StringAt201()
        {
            return CachedStrings[201] ?? DecodeAndCache(201, 3341, 12);
        }

        public static string StringAt202()
        {
            return CachedStrings[202] ?? DecodeAndCache(202, 3353, 16);
        }

        public static string StringAt203()
        {
            return CachedStrings[203] ?? DecodeAndCache(203, 3369, 15);
        }

        public static string StringAt204()
        {
            return CachedStrings[204] ?? DecodeAndCache(204, 3384, 12);
        }

        public static string StringAt205()
        {
            return CachedStrings[205] ?? DecodeAndCache(205, 3396, 45);
        }

        public static string StringAt206()
        {
            return CachedStrings[206] ?? DecodeAndCache(206, 3441, 11);
        }

        public static string StringAt207()
        {
            // Bytes 3452 through 3520; 3452 + 69 = 3521 is the offset of entry 208.
            return CachedStrings[207] ?? DecodeAndCache(207, 3452, 69);
        }

        public static string StringAt208()
        {
            return CachedStrings[208] ?? DecodeAndCache(208, 3521, 18);
        }

        public static string StringAt209()
        {
            return CachedStrings[209] ?? DecodeAndCache(209, 3539, 9);
        }

        public static string StringAt210()
        {
            return CachedStrings[210] ?? DecodeAndCache(210, 3548, 12);
        }

        public static string StringAt211()
        {
            // A 191-byte slice from 3560, so entry 212 starts at 3751. It is one of the few
            // entries above 100 bytes, alongside entries 106, 107, 108 and 284.
            return CachedStrings[211] ?? DecodeAndCache(211, 3560, 191);
        }

        public static string StringAt212()
        {
            return CachedStrings[212] ?? DecodeAndCache(212, 3751, 14);
        }

        public static string StringAt213()
        {
            return CachedStrings[213] ?? DecodeAndCache(213, 3765, 11);
        }

        public static string StringAt214()
        {
            return CachedStrings[214] ?? DecodeAndCache(214, 3776, 10);
        }

        public static string StringAt215()
        {
            return CachedStrings[215] ?? DecodeAndCache(215, 3786, 4);
        }

        public static string StringAt216()
        {
            return CachedStrings[216] ?? DecodeAndCache(216, 3790, 3);
        }

        public static string StringAt217()
        {
            // Two bytes at 3793 and 3794. Entry 218 starts at 3795.
            return CachedStrings[217] ?? DecodeAndCache(217, 3793, 2);
        }

        public static string StringAt218()
        {
            return CachedStrings[218] ?? DecodeAndCache(218, 3795, 19);
        }

        public static string StringAt219()
        {
            return CachedStrings[219] ?? DecodeAndCache(219, 3814, 4);
        }

        public static string StringAt220()
        {
            return CachedStrings[220] ?? DecodeAndCache(220, 3818, 5);
        }

        public static string StringAt221()
        {
            return CachedStrings[221] ?? DecodeAndCache(221, 3823, 4);
        }

        public static string StringAt222()
        {
            return CachedStrings[222] ?? DecodeAndCache(222, 3827, 6);
        }

        public static string StringAt223()
        {
            return CachedStrings[223] ?? DecodeAndCache(223, 3833, 3);
        }

        public static string StringAt224()
        {
            return CachedStrings[224] ?? DecodeAndCache(224, 3836, 4);
        }

        public static string StringAt225()
        {
            return CachedStrings[225] ?? DecodeAndCache(225, 3840, 4);
        }

        public static string StringAt226()
        {
            return CachedStrings[226] ?? DecodeAndCache(226, 3844, 5);
        }

        public static string StringAt227()
        {
            return CachedStrings[227] ?? DecodeAndCache(227, 3849, 4);
        }

        public static string StringAt228()
        {
            return CachedStrings[228] ?? DecodeAndCache(228, 3853, 5);
        }

        public static string StringAt229()
        {
            return CachedStrings[229] ?? DecodeAndCache(229, 3858, 4);
        }

        public static string StringAt230()
        {
            return CachedStrings[230] ?? DecodeAndCache(230, 3862, 4);
        }

        public static string StringAt231()
        {
            return CachedStrings[231] ?? DecodeAndCache(231, 3866, 3);
        }

        public static string StringAt232()
        {
            return CachedStrings[232] ?? DecodeAndCache(232, 3869, 3);
        }

        public static string StringAt233()
        {
            // Bytes 3872 through 3948. 3872 + 77 = 3949 is where entry 234 starts.
            return CachedStrings[233] ?? DecodeAndCache(233, 3872, 77);
        }

        public static string StringAt234()
        {
            return CachedStrings[234] ?? DecodeAndCache(234, 3949, 21);
        }

        public static string StringAt235()
        {
            return CachedStrings[235] ?? DecodeAndCache(235, 3970, 6);
        }

        public static string StringAt236()
        {
            return CachedStrings[236] ?? DecodeAndCache(236, 3976, 17);
        }

        public static string StringAt237()
        {
            return CachedStrings[237] ?? DecodeAndCache(237, 3993, 16);
        }

        public static string StringAt238()
        {
            return CachedStrings[238] ?? DecodeAndCache(238, 4009, 11);
        }

        public static string StringAt239()
        {
            return CachedStrings[239] ?? DecodeAndCache(239, 4020, 7);
        }

        public static string StringAt240()
        {
            return CachedStrings[240] ?? DecodeAndCache(240, 4027, 8);
        }

        public static string StringAt241()
        {
            // A 31-byte slice from 4035, so entry 242 begins at 4066.
            return CachedStrings[241] ?? DecodeAndCache(241, 4035, 31);
        }

        public static string StringAt242()
        {
            return CachedStrings[242] ?? DecodeAndCache(242, 4066, 20);
        }

        public static string StringAt243()
        {
            return CachedStrings[243] ?? DecodeAndCache(243, 4086, 7);
        }

        public static string StringAt244()
        {
            return CachedStrings[244] ?? DecodeAndCache(244, 4093, 5);
        }

        public static string StringAt245()
        {
            return CachedStrings[245] ?? DecodeAndCache(245, 4098, 11);
        }

        public static string StringAt246()
        {
            return CachedStrings[246] ?? DecodeAndCache(246, 4109, 12);
        }

        public static string StringAt247()
        {
            return CachedStrings[247] ?? DecodeAndCache(247, 4121, 5);
        }

        public static string StringAt248()
        {
            return CachedStrings[248] ?? DecodeAndCache(248, 4126, 9);
        }

        public static string StringAt249()
        {
            return CachedStrings[249] ?? DecodeAndCache(249, 4135, 9);
        }

        public static string StringAt250()
        {
            return CachedStrings[250] ?? DecodeAndCache(250, 4144, 10);
        }

        public static string StringAt251()
        {
            return CachedStrings[251] ?? DecodeAndCache(251, 4154, 11);
        }

        public static string StringAt252()
        {
            return CachedStrings[252] ?? DecodeAndCache(252, 4165, 13);
        }

        public static string StringAt253()
        {
            return CachedStrings[253] ?? DecodeAndCache(253, 4178, 12);
        }

        public static string StringAt254()
        {
            // Bytes 4190 through 4202, and entry 255 follows at 4203.
            return CachedStrings[254] ?? DecodeAndCache(254, 4190, 13);
        }

        public static string StringAt255()
        {
            return CachedStrings[255] ?? DecodeAndCache(255, 4203, 7);
        }

        public static string StringAt256()
        {
            return CachedStrings[256] ?? DecodeAndCache(256, 4210, 13);
        }

        public static string StringAt257()
        {
            return CachedStrings[257] ?? DecodeAndCache(257, 4223, 5);
        }

        public static string StringAt258()
        {
            return CachedStrings[258] ?? DecodeAndCache(258, 4228, 6);
        }

        public static string StringAt259()
        {
            return CachedStrings[259] ?? DecodeAndCache(259, 4234, 7);
        }

        public static string StringAt260()
        {
            return CachedStrings[260] ?? DecodeAndCache(260, 4241, 6);
        }

        public static string StringAt261()
        {
            return CachedStrings[261] ?? DecodeAndCache(261, 4247, 9);
        }

        public static string StringAt262()
        {
            return CachedStrings[262] ?? DecodeAndCache(262, 4256, 25);
        }

        public static string StringAt263()
        {
            return CachedStrings[263] ?? DecodeAndCache(263, 4281, 17);
        }

        public static string StringAt264()
        {
            return CachedStrings[264] ?? DecodeAndCache(264, 4298, 16);
        }

        public static string StringAt265()
        {
            return CachedStrings[265] ?? DecodeAndCache(265, 4314, 11);
        }

        public static string StringAt266()
        {
            return CachedStrings[266] ?? DecodeAndCache(266, 4325, 9);
        }

        public static string StringAt267()
        {
            // A 2-byte slice at 4334. Entry 268 starts at 4336.
            return CachedStrings[267] ?? DecodeAndCache(267, 4334, 2);
        }

        public static string StringAt268()
        {
            return CachedStrings[268] ?? DecodeAndCache(268, 4336, 9);
        }

        public static string StringAt269()
        {
            return CachedStrings[269] ?? DecodeAndCache(269, 4345, 16);
        }

        public static string StringAt270()
        {
            return CachedStrings[270] ?? DecodeAndCache(270, 4361, 13);
        }

        public static string StringAt271()
        {
            return CachedStrings[271] ?? DecodeAndCache(271, 4374, 5);
        }

        public static string StringAt272()
        {
            // Bytes 4379 through 4442. 4379 + 64 = 4443 is the offset of entry 273.
            return CachedStrings[272] ?? DecodeAndCache(272, 4379, 64);
        }

        public static string StringAt273()
        {
            return CachedStrings[273] ?? DecodeAndCache(273, 4443, 7);
        }

        public static string StringAt274()
        {
            return CachedStrings[274] ?? DecodeAndCache(274, 4450, 24);
        }

        public static string StringAt275()
        {
            return CachedStrings[275] ?? DecodeAndCache(275, 4474, 7);
        }

        public static string StringAt276()
        {
            return CachedStrings[276] ?? DecodeAndCache(276, 4481, 8);
        }

        public static string StringAt277()
        {
            return CachedStrings[277] ?? DecodeAndCache(277, 4489, 6);
        }

        public static string StringAt278()
        {
            return CachedStrings[278] ?? DecodeAndCache(278, 4495, 5);
        }

        public static string StringAt279()
        {
            return CachedStrings[279] ?? DecodeAndCache(279, 4500, 8);
        }

        public static string StringAt280()
        {
            return CachedStrings[280] ?? DecodeAndCache(280, 4508, 5);
        }

        public static string StringAt281()
        {
            return CachedStrings[281] ?? DecodeAndCache(281, 4513, 12);
        }

        public static string StringAt282()
        {
            return CachedStrings[282] ?? DecodeAndCache(282, 4525, 10);
        }

        public static string StringAt283()
        {
            return CachedStrings[283] ?? DecodeAndCache(283, 4535, 8);
        }

        public static string StringAt284()
        {
            // A 102-byte slice from 4543, ending before 4645, where entry 285 begins.
            return CachedStrings[284] ?? DecodeAndCache(284, 4543, 102);
        }

        public static string StringAt285()
        {
            return CachedStrings[285] ?? DecodeAndCache(285, 4645, 5);
        }

        public static string StringAt286()
        {
            return CachedStrings[286] ?? DecodeAndCache(286, 4650, 17);
        }

        public static string StringAt287()
        {
            return CachedStrings[287] ?? DecodeAndCache(287, 4667, 11);
        }

        public static string StringAt288()
        {
            return CachedStrings[288] ?? DecodeAndCache(288, 4678, 7);
        }

        public static string StringAt289()
        {
            return CachedStrings[289] ?? DecodeAndCache(289, 4685, 7);
        }

        public static string StringAt290()
        {
            return CachedStrings[290] ?? DecodeAndCache(290, 4692, 9);
        }

        public static string StringAt291()
        {
            return CachedStrings[291] ?? DecodeAndCache(291, 4701, 5);
        }

        public static string StringAt292()
        {
            // Entries 292, 293 and 294 are three back-to-back 3-byte slices at 4706, 4709 and
            // 4712. The run ends at 4715, where entry 295 starts.
            return CachedStrings[292] ?? DecodeAndCache(292, 4706, 3);
        }

        public static string StringAt293()
        {
            return CachedStrings[293] ?? DecodeAndCache(293, 4709, 3);
        }

        public static string StringAt294()
        {
            return CachedStrings[294] ?? DecodeAndCache(294, 4712, 3);
        }

        public static string StringAt295()
        {
            return CachedStrings[295] ?? DecodeAndCache(295, 4715, 5);
        }

        public static string StringAt296()
        {
            return CachedStrings[296] ?? DecodeAndCache(296, 4720, 13);
        }

        public static string StringAt297()
        {
            return CachedStrings[297] ?? DecodeAndCache(297, 4733, 13);
        }

        public static string StringAt298()
        {
            return CachedStrings[298] ?? DecodeAndCache(298, 4746, 6);
        }

        public static string StringAt299()
        {
            return CachedStrings[299] ?? DecodeAndCache(299, 4752, 6);
        }

        public static string StringAt300()
        {
            return CachedStrings[300] ?? DecodeAndCache(300, 4758, 8);
        }

        public static string StringAt301()
        {
            return CachedStrings[301] ?? DecodeAndCache(301, 4766, 7);
        }

        public static string StringAt302()
        {
            return CachedStrings[302] ?? DecodeAndCache(302, 4773, 6);
        }

        public static string StringAt303()
        {
            return CachedStrings[303] ?? DecodeAndCache(303, 4779, 9);
        }

        public static string StringAt304()
        {
            return CachedStrings[304] ?? DecodeAndCache(304, 4788, 6);
        }

        public static string StringAt305()
        {
            // Bytes 4794 through 4812, and entry 306 follows at 4813.
            return CachedStrings[305] ?? DecodeAndCache(305, 4794, 19);
        }

        public static string StringAt306()
        {
            return CachedStrings[306] ?? DecodeAndCache(306, 4813, 12);
        }

        public static string StringAt307()
        {
            return CachedStrings[307] ?? DecodeAndCache(307, 4825, 13);
        }

        public static string StringAt308()
        {
            return CachedStrings[308] ?? DecodeAndCache(308, 4838, 15);
        }

        public static string StringAt309()
        {
            return CachedStrings[309] ?? DecodeAndCache(309, 4853, 9);
        }

        public static string StringAt310()
        {
            return CachedStrings[310] ?? DecodeAndCache(310, 4862, 17);
        }

        public static string StringAt311()
        {
            return CachedStrings[311] ?? DecodeAndCache(311, 4879, 9);
        }

        public static string StringAt312()
        {
            return CachedStrings[312] ?? DecodeAndCache(312, 4888, 17);
        }

        public static string StringAt313()
        {
            return CachedStrings[313] ?? DecodeAndCache(313, 4905, 11);
        }

        public static string StringAt314()
        {
            return CachedStrings[314] ?? DecodeAndCache(314, 4916, 17);
        }

        public static string StringAt315()
        {
            return CachedStrings[315] ?? DecodeAndCache(315, 4933, 16);
        }

        public static string StringAt316()
        {
            // A 68-byte slice from 4949, so entry 317 begins at 4949 + 68 = 5017.
            return CachedStrings[316] ?? DecodeAndCache(316, 4949, 68);
        }

        public static string StringAt317()
        {
            return CachedStrings[317] ?? DecodeAndCache(317, 5017, 12);
        }

        public static string StringAt318()
        {
            return CachedStrings[318] ?? DecodeAndCache(318, 5029, 29);
        }

        public static string StringAt319()
        {
            return CachedStrings[319] ?? DecodeAndCache(319, 5058, 8);
        }

        public static string StringAt320()
        {
            return CachedStrings[320] ?? DecodeAndCache(320, 5066, 10);
        }

        public static string StringAt321()
        {
            return CachedStrings[321] ?? DecodeAndCache(321, 5076, 22);
        }

        public static string StringAt322()
        {
            return CachedStrings[322] ?? DecodeAndCache(322, 5098, 5);
        }

        public static string StringAt323()
        {
            return CachedStrings[323] ?? DecodeAndCache(323, 5103, 22);
        }

        public static string StringAt324()
        {
            return CachedStrings[324] ?? DecodeAndCache(324, 5125, 5);
        }

        public static string StringAt325()
        {
            return CachedStrings[325] ?? DecodeAndCache(325, 5130, 10);
        }

        public static string StringAt326()
        {
            return CachedStrings[326] ?? DecodeAndCache(326, 5140, 7);
        }

        public static string StringAt327()
        {
            return CachedStrings[327] ?? DecodeAndCache(327, 5147, 14);
        }

        public static string StringAt328()
        {
            return CachedStrings[328] ?? DecodeAndCache(328, 5161, 10);
        }

        public static string StringAt329()
        {
            return CachedStrings[329] ?? DecodeAndCache(329, 5171, 10);
        }

        public static string StringAt330()
        {
            return CachedStrings[330] ?? DecodeAndCache(330, 5181, 4);
        }

        public static string StringAt331()
        {
            return CachedStrings[331] ?? DecodeAndCache(331, 5185, 7);
        }

        public static string StringAt332()
        {
            // Bytes 5192 through 5213. 5192 + 22 = 5214 is the start of entry 333.
            return CachedStrings[332] ?? DecodeAndCache(332, 5192, 22);
        }

        public static string StringAt333()
        {
            return CachedStrings[333] ?? DecodeAndCache(333, 5214, 18);
        }

        public static string StringAt334()
        {
            return CachedStrings[334] ?? DecodeAndCache(334, 5232, 21);
        }

        public static string StringAt335()
        {
            return CachedStrings[335] ?? DecodeAndCache(335, 5253, 12);
        }

        public static string StringAt336()
        {
            return CachedStrings[336] ?? DecodeAndCache(336, 5265, 14);
        }

        public static string StringAt337()
        {
            return CachedStrings[337] ?? DecodeAndCache(337, 5279, 15);
        }

        public static string StringAt338()
        {
            return CachedStrings[338] ?? DecodeAndCache(338, 5294, 23);
        }

        public static string StringAt339()
        {
            return CachedStrings[339] ?? DecodeAndCache(339, 5317, 7);
        }

        public static string StringAt340()
        {
            // Entries 340, 341 and 342 are three consecutive 4-byte slices at 5324, 5328 and 5332.
            // Entry 343 starts at 5336.
            return CachedStrings[340] ?? DecodeAndCache(340, 5324, 4);
        }

        public static string StringAt341()
        {
            return CachedStrings[341] ?? DecodeAndCache(341, 5328, 4);
        }

        public static string StringAt342()
        {
            return CachedStrings[342] ?? DecodeAndCache(342, 5332, 4);
        }

        public static string StringAt343()
        {
            return CachedStrings[343] ?? DecodeAndCache(343, 5336, 5);
        }

        public static string StringAt344()
        {
            return CachedStrings[344] ?? DecodeAndCache(344, 5341, 9);
        }

        public static string StringAt345()
        {
            return CachedStrings[345] ?? DecodeAndCache(345, 5350, 7);
        }

        public static string StringAt346()
        {
            return CachedStrings[346] ?? DecodeAndCache(346, 5357, 5);
        }

        public static string StringAt347()
        {
            return CachedStrings[347] ?? DecodeAndCache(347, 5362, 6);
        }

        public static string StringAt348()
        {
            return CachedStrings[348] ?? DecodeAndCache(348, 5368, 5);
        }

        public static string StringAt349()
        {
            return CachedStrings[349] ?? DecodeAndCache(349, 5373, 9);
        }

        public static string StringAt350()
        {
            return CachedStrings[350] ?? DecodeAndCache(350, 5382, 12);
        }

        public static string StringAt351()
        {
            return CachedStrings[351] ?? DecodeAndCache(351, 5394, 7);
        }

        public static string StringAt352()
        {
            // A 52-byte slice from 5401. Entry 353 begins at 5453 and runs 47 bytes to 5500.
            return CachedStrings[352] ?? DecodeAndCache(352, 5401, 52);
        }

        public static string StringAt353()
        {
            return CachedStrings[353] ?? DecodeAndCache(353, 5453, 47);
        }

        public static string StringAt354()
        {
            return CachedStrings[354] ?? DecodeAndCache(354, 5500, 14);
        }

        public static string StringAt355()
        {
            return CachedStrings[355] ?? DecodeAndCache(355, 5514, 7);
        }

        public static string StringAt356()
        {
            return CachedStrings[356] ?? DecodeAndCache(356, 5521, 16);
        }

        public static string StringAt357()
        {
            return CachedStrings[357] ?? DecodeAndCache(357, 5537, 26);
        }

        public static string StringAt358()
        {
            // Bytes 5563 through 5565, and entry 359 follows at 5566.
            return CachedStrings[358] ?? DecodeAndCache(358, 5563, 3);
        }

        public static string StringAt359()
        {
            return CachedStrings[359] ?? DecodeAndCache(359, 5566, 17);
        }

        public static string StringAt360()
        {
            return CachedStrings[360] ?? DecodeAndCache(360, 5583, 15);
        }

        public static string StringAt361()
        {
            return CachedStrings[361] ?? DecodeAndCache(361, 5598, 9);
        }

        public static string StringAt362()
        {
            return CachedStrings[362] ?? DecodeAndCache(362, 5607, 16);
        }

        public static string StringAt363()
        {
            return CachedStrings[363] ?? DecodeAndCache(363, 5623, 6);
        }

        public static string StringAt364()
        {
            return CachedStrings[364] ?? DecodeAndCache(364, 5629, 4);
        }

        public static string StringAt365()
        {
            return CachedStrings[365] ?? DecodeAndCache(365, 5633, 9);
        }

        public static string StringAt366()
        {
            return CachedStrings[366] ?? DecodeAndCache(366, 5642, 15);
        }

        public static string StringAt367()
        {
            // Entries 367 and 368 are 3 bytes each, at 5657 and 5660. The two single-byte entries
            // 369 and 370 follow at 5663 and 5664.
            return CachedStrings[367] ?? DecodeAndCache(367, 5657, 3);
        }

        public static string StringAt368()
        {
            return CachedStrings[368] ?? DecodeAndCache(368, 5660, 3);
        }

        public static string StringAt369()
        {
            // The single byte at 5663. As with entry 28, a byte of 0x80 or above decodes to U+FFFD
            // rather than throwing.
            return CachedStrings[369] ?? DecodeAndCache(369, 5663, 1);
        }

        public static string StringAt370()
        {
            return CachedStrings[370] ?? DecodeAndCache(370, 5664, 1);
        }

        public static string StringAt371()
        {
            return CachedStrings[371] ?? DecodeAndCache(371, 5665, 6);
        }

        public static string StringAt372()
        {
            return CachedStrings[372] ?? DecodeAndCache(372, 5671, 6);
        }

        public static string StringAt373()
        {
            return CachedStrings[373] ?? DecodeAndCache(373, 5677, 4);
        }

        public static string StringAt374()
        {
            return CachedStrings[374] ?? DecodeAndCache(374, 5681, 16);
        }

        public static string StringAt375()
        {
            // The last entry: slot 375, bytes 5697 and 5698. It sets the minimum sizes of both
            // arrays, 376 slots and 5699 bytes. A new entry appended after it would take slot 376
            // and offset 5699, and both arrays would have to grow to match.
            return CachedStrings[375] ?? DecodeAndCache(375, 5697, 2);
        }
    }
}
