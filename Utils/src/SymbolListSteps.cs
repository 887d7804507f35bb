/*
 * Fills two parallel tables in the constructor: SymbolListStrings gets 40 display names and
 * SymbolList gets 40 SymbolListItem entries. Each entry is built from a character and a number,
 * and some also take a third argument of 1. Both arrays are fields inherited from SymbolListB, so
 * this class only assigns the data and any lookup over it happens in the base class. The trailing
 * comments on the items repeat the names in the same order, which ties item i to name i.
 */
using System;

namespace Utils
{
    /// <summary>
    /// Supplies data only; the code that reads SymbolListStrings and SymbolList belongs to
    /// SymbolListB.
    /// </summary>
    public class SymbolListSteps : SymbolListB
    {
        public SymbolListSteps()
        {
            // Order matters here: the last ten names are the on/off pairs for bold, underline,
            // italics, superscript and subscript, and they line up with the ten items at the end
            // of SymbolList that carry no trailing comment.
            SymbolListStrings = new string[] { "Degree", "Delta", "Greater Than or Equal To", "Less Than Or Equal To", "Plus or Minus", "Sigma", "Gamma", "One Half",
                                    "ACCUM Character", "Solid Bullet", "Approximatly Equal", "Similar or Equal", "Division Symbol", "Square Root", "Rho", "PI",
                                        "Micro", "Lower Case Delta", "Lower Case Sigma", "One Fourth", "Distinguished Zero", "Average Disintegration Energy",
                                            "Grave", "Vertical Line", "Epsilon", "Theta", "Dot in Oval", "Tau", "Hard Space", "Diamond", "Turn On Bold",
                                            "Turn Off Bold", "Turn On Underline", "Turn Off Underline", "Turn On Italics", "Turn Off Italics",
                                            "Turn On Superscript", "Turn Off Superscript", "Turn On Subscript", "Turn Off Subscript"};


            // The character column is not unique: "½", "Ö" and "Æ" each appear twice, with
            // different numbers, so a search on the character alone finds only the first. When
            // adding, removing or moving an entry, change both arrays at the same index so they
            // keep equal length and matching order.
            SymbolList = new SymbolListItem[] {
                                      new SymbolListItem("°", 248), //DEGREE
                                      new SymbolListItem("D", 127), //Delta
                                      new SymbolListItem("³", 242), // Greater Than or Equal To 
                                      new SymbolListItem("£", 243), // Less Than Or Equal To 
                                      new SymbolListItem("±", 241), // Plus or Minus
                                      new SymbolListItem("S", 228), // Sigma
                                      new SymbolListItem("g", 231), // Gamma
                                      new SymbolListItem("½", 171, 1), // ONE_HALF
                                      new SymbolListItem("þ", 254), // AccumCharacter
                                      new SymbolListItem("·", 7), // Solid Bullet
                                      new SymbolListItem("»", 247), // Approximatly Equal 
                                      new SymbolListItem("@", 240), // Similar or Equal
                                      new SymbolListItem("¸", 246), // Division Symbol
                                      new SymbolListItem("Ö", 251), // Square Root
                                      new SymbolListItem("r", 226), // Rho
                                      new SymbolListItem("p", 227), // Pi
                                      new SymbolListItem("m", 230), // Micro
                                      new SymbolListItem("d", 235), // Delta
                                      new SymbolListItem("s", 229), // Sigma
                                      new SymbolListItem("¼", 172, 1), // ONE_FOURTH
                                      new SymbolListItem("Æ", 237), // Zero
                                      new SymbolListItem("\u009F", 144), //  "Average Disintegration Energy"
                                      new SymbolListItem("ì", 141, 1), // "Grave"
                                      new SymbolListItem("½", 179), // "Vertical Line"
                                      new SymbolListItem("e", 238), // "Epsilon"
                                      new SymbolListItem("q", 233), // "Theta"
                                      new SymbolListItem("\u009E", 236), // "Dot in Oval"
                                      new SymbolListItem("t", 168), // "Tau"
                                      new SymbolListItem("\u00A0", 255, 1), // "Hard Space"
                                      new SymbolListItem("¨", 169), // "Diamond"
                                      new SymbolListItem("Õ", 213, 1), 
                                      new SymbolListItem("Ö", 214, 1), 
                                      new SymbolListItem("®", 174, 1), 
                                      new SymbolListItem("¯", 175, 1), 
                                      new SymbolListItem("²", 178, 1), 
                                      new SymbolListItem("Ý", 221, 1), 
                                      new SymbolListItem("Æ", 198, 1), 
                                      new SymbolListItem("Ç", 199, 1), 
                                      new SymbolListItem("Ñ", 209, 1), 
                                      new SymbolListItem("¦", 166, 1)            
                                                                      }; 
        }
    }
}
