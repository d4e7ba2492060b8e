using System;
using System.Xml;

namespace sudokuplus
{
/// <summary>
/// Holds one game: the puzzle with its cleared cells, its full solution, the four arcade special
/// cells, and the fields that LoadGame fills. Grids are 9x9, the first index comes from the
/// flattened row, and 0 marks an empty cell. GetHint, CheckGrid, CheckArcadeVictory, IsCellCorrect
/// and SaveGame all read _gridSol, so GenerateGrid or LoadGame must run first.
/// </summary>
class clsSudokuGame
{
    private int[,] _grid; // The Sudoku grid
    private int[,] _gridSol; // The Sudoku grid solution    
    /// <summary>
    /// One row per special cell. Column 0 holds the first grid index and column 1 the second. The
    /// row number is the cell's type in ArcadeCheckGrid, and -1 marks a used cell.
    /// </summary>
    private int[,] _SCarray;
    private string _difficulty; // The difficulty string - Easy, Medium or Hard
    private int _hintXCoord;
    private int _hintYCoord;
    //save load data members
    private string _playername = "";
    private int _gametype = 0;
    private int _time = 0;
    private int[,] _startgrid;
    private int[,] _hintgrid;
    private int[,] _currentgrid;
    private int[,] _specialCells;
    private int _level = 0;
    private static Random _rndNum = new Random(); // shared so that consecutive numbers differ
    // "constructor" method - no constructor necessary here

    public int[,] GenerateGrid(string difficulty)
    {
        // Generates the Sudoku grid
        // We have a template Sudoku solution
        // Then we modify this solution:
        //        a] Randomly swap the last 1 or 2 digits of a 3-block with the digits of another 3-block
        //        b] Randomly swap the columns with other columns within a 3-block
        //        c] Randomly swap the rows with other rows within a 3-block
        //        d] Random generation of a grid [This is optional as we usually will have a tough time finding
        //              alternate solution to this puzzle. Hence this method is experimental
        // Then we modify the template solution based on the difficulty level selected by the user
        _difficulty = difficulty;

        int[] pattern1 = new int[] { 4,2,9,3,1,6,5,7,8,
                                     8,6,7,5,2,4,1,9,3,
                                     5,1,3,8,9,7,2,4,6,
                                     9,3,1,7,8,5,6,2,4,
                                     6,8,2,9,4,1,7,3,5,
                                     7,4,5,2,6,3,9,8,1,
                                     3,5,4,6,7,2,8,1,9,
                                     1,7,8,4,5,9,3,6,2,
                                     2,9,6,1,3,8,4,5,7 }; // The easy pattern
        int[] pattern2 = new int[] { 9,6,5,4,1,8,7,3,2,
                                    1,4,3,2,6,7,9,5,8,                                    
                                    8,2,7,9,5,3,6,1,4,                                    
                                    5,7,9,3,8,4,1,2,6,                                    
                                    4,1,2,6,9,5,3,8,7,                                    
                                    6,3,8,1,7,2,4,9,5,                                    
                                    3,5,4,7,2,1,8,6,9,                                    
                                    7,8,6,5,3,9,2,4,1,                                    
                                    2,9,1,8,4,6,5,7,3 }; // Level 2 - requires swapping a part of block J with block H
        int[] pattern3 = new int[] { 1,2,5,8,9,7,6,3,4,
                                     6,7,4,5,1,3,9,2,8,
                                     3,9,8,4,2,6,1,5,7,
                                     4,8,2,6,5,9,7,1,3,
                                     7,6,9,2,3,1,4,8,5,
                                     5,3,1,7,8,4,2,9,6,
                                     2,4,3,9,7,5,8,6,1,
                                     9,5,6,1,4,8,3,7,2,
                                     8,1,7,3,6,2,5,4,9 }; // Level 3 - requires swapping rows/columns within blocks
        // see which pattern we're going to modify - may be confusing because I associated
        // pattern2, pattern3 and pattern1 with numbers 0,1 and 2 respectively!
        int[][] pattern = new int[][] { pattern2, pattern3, pattern1 }; // so that we can select any of the templates
        Random rndForPattern = new Random(); // used to pick one of three patterns
        int rndPatIndex = rndForPattern.Next(0, 2); // pick one "index" from 0 to 1!
        // This is the pattern2 array itself, so every transformation below edits it in place. The
        // arrays are rebuilt on each call, so each game starts from the same template.
        int[] mdfPattern = pattern[0]; // i.e. the first entry. The rest are generated based on this            
        // see if we should randomize the initial pattern within the 3-blocks - only for level2 and level3!!
        Random rndForMDFor = new Random();
        // Next's upper bound is exclusive, so 0, 1 or 2 whole-grid reflections run before the row
        // and column swaps.
        int rndInit = rndForMDFor.Next(0, 3); // Initial changes within the blocks - goes from 0 to 2           
        string[] MDFor = new string[] { "vertical", "horizontal", "mainDiagonal", "minorDiagonal" };
        // select a random number of modifications on the 3x3 block
        int numMods = rndForMDFor.Next(101, 1001); // That should be enough!!              
        // The rest of the code is designed to generate ONE final Sudoku grid - not a pattern as is done in the java/javascript version of Sudoku Plus                          
        // go from vertical, horizontal, mainDiagonal and minorDiagonal
        int r = 0; // so that we go from 0 to rndInit. This allows for initial skewing!
        for (; r < rndInit; r++)
        {
            string change_MDFor = MDFor[rndForMDFor.Next(0, 4)]; // choose the initial modification technique
            switch (change_MDFor)
            {
                // Mirrors each row left to right: column c trades with column 8 - c. Only c < 4
                // runs, because visiting columns 5 to 8 would swap each pair back; column 4 stays
                // put. Example: i = 10 (row 1, column 1) gives newInd = 9 + 8 - 1 = 16 (row 1,
                // column 7). The mirror maps bands of three onto bands, so the grid stays a valid
                // solution.
                case "vertical":
                    for (int i = 0; i < 81; i++)
                    {
                        if (i % 9 < 4)
                        {
                            int temp = mdfPattern[i];
                            int iquotient = i / 9;// use the count - should be same as V*H!!
                            int newInd = 9 * iquotient + 8 - (i - 9 * iquotient);
                            mdfPattern[i] = mdfPattern[newInd];
                            mdfPattern[newInd] = temp;
                        }
                    } break;
                // Mirrors top to bottom: row r trades with row 8 - r. Only r < 4 runs, so each
                // pair swaps once and row 4 stays. Example: i = 5 (row 0, column 5) gives newInd =
                // 5 + 8 * 9 = 77 (row 8, column 5).
                case "horizontal":
                    for (int i = 0; i < 81; i++)
                    {
                        if (i / 9 < 4) // 4 as 7 simply duplicates the previous case!
                        { // note that the full flip should also have worked but just to make things faster I've done it in this manner.
                            int imod = i % 9;
                            int iquotient = i / 9;
                            int temp = mdfPattern[i];
                            int newInd = imod + (8 - iquotient) * 9; // i.e. everything is mirrored accross the horizontal axis!                
                            mdfPattern[i] = mdfPattern[newInd];
                            mdfPattern[newInd] = temp;
                        }
                    } break;
                // Reflects across the anti-diagonal: (r, c) trades with (8 - c, 8 - r). The test r
                // + c < 8 visits each pair once, because the partner has r + c > 8, and cells with
                // r + c = 8 map to themselves. Example: i = 1 (row 0, column 1) gives
                // newInd = 7 * 9 + 8 = 71 (row 7, column 8).
                case "mainDiagonal":
                    for (int i = 0; i < 81; i++)
                    {
                        if (i / 9 + i % 9 < 8)
                        {
                            // Main diagonal is the main diagonal - a simple "flip" will "adjust" it
                            // This is a diagonal flip!!
                            int imod = i % 9;
                            int iquotient = i / 9;
                            int temp = mdfPattern[i];
                            int newInd = (8 - imod) * 9 + 8 - iquotient;
                            mdfPattern[i] = mdfPattern[newInd];
                            mdfPattern[newInd] = temp;
                        }
                    } break;

                // Transposes across the main diagonal: (r, c) trades with (c, r), only where r <
                // c, so each pair swaps once. Example: i = 5 (row 0, column 5) gives newInd = 0 +
                // 5 * 9 = 45 (row 5, column 0).
                case "minorDiagonal":
                    for (int i = 0; i < 81; i++)
                    {
                        if (i / 9 < i % 9)
                        {
                            // Minor diagonal is the main diagonal + 4 - this is a simple flip operation + a lateral move 
                            // This is a diagonal flip!!
                            int imod = i % 9;
                            int iquotient = i / 9;
                            int temp = mdfPattern[i];
                            int newInd = iquotient + imod * 9;
                            mdfPattern[i] = mdfPattern[newInd];
                            mdfPattern[newInd] = temp;
                        }
                    }
                    break;
            }
        }
        // Moving onto the segment that tries to modify blocks of 3x3 AND THEIR COLUMNS/ROWS - rows first!
        string[] changes3x3 = new string[] { "swapRow", "swapCol" };
        int j = 0; // so that we go from 0 to numMods. This allows for changes within the 3x3 blocks space
        for (; j < numMods; j++)
        {
            // choose between swapping the rows or chaning the columns
            // This will even further skew the outcome - for good measure
            string change_3x3 = changes3x3[rndForMDFor.Next(0, 2)]; // choose the 3x3 modification technique
            switch (change_3x3)
            {
                case "swapRow":                    
                    int rowIndex = rndForMDFor.Next(0, 80);
                    // firstRow is a flat index, the start of the chosen row. For example, rowIndex
                    // 40 gives 40 - 4 = 36, which is row 4. secondRow below is a row number, hence
                    // secondRow * 9 when indexing.
                    int firstRow = rowIndex - rowIndex % 9; // we need to get the row now
                    int[] row1 = new int[9];
                    int[] row2 = new int[9];
                    int z = 0;
                    for (; z < 9; z++)
                    { // just stick to the // somewhat skewed - but there's a point...
                        row1[z] = mdfPattern[firstRow + z];
                    }
                    int rowIndex3x3 = rowIndex / 9;
                    int secondRow = 0;
                    // The partner row is drawn from the same band of three as the chosen row. Flat
                    // starts up to 18 are rows 0 to 2, and starts up to 45 are rows 3 to 5.
                    // Keeping the swap inside a band keeps every block valid.
                    if (firstRow <= 18)
                        secondRow = rndForMDFor.Next(0, 2);
                    else if (firstRow > 18 && firstRow <= 45)
                        secondRow = rndForMDFor.Next(3, 5);
                    else
                        secondRow = rndForMDFor.Next(6, 8);
                    // Redraws until the partner differs from the chosen row, so the swap changes
                    // something.
                    while (secondRow == rowIndex3x3)
                        if (firstRow <= 18)
                            secondRow = rndForMDFor.Next(0, 2);
                        else if (firstRow > 18 && firstRow <= 45)
                            secondRow = rndForMDFor.Next(3, 5);
                        else
                            secondRow = rndForMDFor.Next(6, 8); // get a "random" second row!!
                    for (z = 0; z < 9; z++)
                        row2[z] = mdfPattern[secondRow * 9 + z];
                    for (z = 0; z < 9; z++)
                    {
                        mdfPattern[firstRow + z] = row2[z];
                        mdfPattern[secondRow * 9 + z] = row1[z];
                    }
                    break;
                case "swapCol":
                    // repeat same set of steps for the columns!!                                
                    int colIndex = rndForMDFor.Next(0, 80);
                    // Unlike firstRow, firstCol is already a column number; column c occupies flat
                    // indices c, c + 9, ..., c + 72.
                    int firstCol = colIndex % 9;
                    int[] col1 = new int[9];
                    int[] col2 = new int[9];
                    for (z = 0; z < 9; z++)
                    { // modify this to suit the "pattern" nature of the sudoku
                        col1[z] = mdfPattern[firstCol + z * 9];
                    }
                    int secondCol = 0;
                    // The same band rule applies as for rows: the partner column stays with the
                    // chosen one in columns 0 to 2, 3 to 5 or 6 to 8.
                    if (firstCol <= 2)
                        secondCol = rndForMDFor.Next(0, 2);
                    else if (firstCol > 2 && firstCol <= 5)
                        secondCol = rndForMDFor.Next(3, 5);
                    else
                        secondCol = rndForMDFor.Next(6, 8);
                    while (secondCol == firstCol)
                        if (firstCol <= 2)
                            secondCol = rndForMDFor.Next(0, 2);
                        else if (firstCol > 2 && firstCol <= 5)
                            secondCol = rndForMDFor.Next(3, 5);
                        else
                            secondCol = rndForMDFor.Next(6, 8);

                    for (z = 0; z < 9; z++)
                        col2[z] = mdfPattern[secondCol + z * 9];

                    for (z = 0; z < 9; z++)
                    {
                        mdfPattern[firstCol + z * 9] = col2[z];
                        mdfPattern[secondCol + z * 9] = col1[z];
                    }
                    break;
            }
        }
        // have to flatten out the pattern by adding up hor and vertical
        int index = 0;
        int[,] newGrid = new int[9, 9];
        int v = 0, y = 0;
        // mdfPattern is row-major: index = v * 9 + y, so index 13 lands in newGrid[1, 4].
        for (; v < 9; v++)
            for (y = 0; y < 9; y++)
                newGrid[v, y] = mdfPattern[index++];

        // Method for random grid generation
        int difflvl;
        // The match is exact and case-sensitive; any other string, null included, removes 50. With
        // 81 cells, that leaves 51, 41 or 31 clues.
        if (difficulty == "Easy")
            difflvl = 30;
        else if (difficulty == "Medium")
            difflvl = 40;
        else
            difflvl = 50;

        // _grid and _gridSol are separate copies, so clearing cells in _grid leaves the solution
        // whole.
        _grid = new int[9, 9];
        for (v = 0; v < 9; v++)
        {
            for (int a = 0; a < 9; a++)
            {
                _grid[v, a] = newGrid[v, a];
            }
        }

        _gridSol = new int[9, 9];

        for (v = 0; v < 9; v++)
        {
            for (int a = 0; a < 9; a++)
            {
                _gridSol[v, a] = newGrid[v, a];
            }
        }

        // Remove as many cells as the level of difficulty states
        Random rndRemvove = new Random();
        v = difflvl;
        while (v > 0)
        {
            int rndremv = rndRemvove.Next(0, 9);
            int rndfor = rndRemvove.Next(0, 9);
            // Templates hold only 1 to 9, so a 0 can only be a cell already cleared. Redrawing
            // makes exactly difflvl distinct cells empty.
            while (_grid[rndremv, rndfor] == 0)
            {
                // Keep trying till we've got a cell with a number in it!
                rndremv = rndRemvove.Next(0, 9);
                rndfor = rndRemvove.Next(0, 9);
            }
            _grid[rndremv, rndfor] = 0;
            v--; // go till we've removed as many cells as our difficulty level
        }
        // The caller gets the _grid array itself, not a copy.
        return _grid;
    }


    /// <summary>
    /// Picks four distinct cells that are empty in _grid. GenerateGrid must run first, and at least
    /// four cells must be empty; the difficulty levels leave 30 or more.
    /// </summary>
    public int[,] SetupSpecialCells()
    {
        // Initialize our 2D array(which is a 1D array in the java version!)                        
        _SCarray = new int[4, 2]; // For 4 special cell values X and Y
        int su_x = GenerateRandomNumber();
        int su_y = GenerateRandomNumber();
        while (_grid[su_x, su_y] != 0)
        { // must be an empty cell
            su_x = GenerateRandomNumber();
            su_y = GenerateRandomNumber();
        }

        _SCarray[0, 0] = su_x;
        _SCarray[0, 1] = su_y;

        // From i = 1 on, the loop starts on the previous pick, which isSpecialCellChosen rejects,
        // so each entry forces a fresh draw.
        for (int i = 1; i < 4; i++)
        {
            // the way we've laid out the array - an initializer is not required and wouldn't 
            // really set the "blocks" in the array..so this is OK!
            // Of course we need to run a while loop to see if we haven't generated a number that is already taken!                                  
            while (_grid[su_x, su_y] != 0 || isSpecialCellChosen(i, su_x, su_y))
            {
                su_x = GenerateRandomNumber();
                su_y = GenerateRandomNumber();
            }
            _SCarray[i, 0] = su_x;
            _SCarray[i, 1] = su_y;
        }
        return _SCarray;
    }

    private bool isSpecialCellChosen(int currentSize, int X, int Y)
    {
        // see if we the values we've just generated are already used
        bool retVal = false;
        // Only rows already filled are compared. Rows not yet set still hold 0, 0 from allocation
        // and would otherwise match cell (0, 0).
        for (int i = 0; i < currentSize; i++)
        {
            if (_SCarray[i, 0] == X && _SCarray[i, 1] == Y)
            {
                retVal = true;
                break; // we have what we need - break!
            }
        }
        return retVal;
    }

    private int GenerateRandomNumber()
    {
        return _rndNum.Next(0, 9); // a number between 0 and 8
    }


    // returns the grid  
    public int[,] GetSol()
    {
        return _gridSol;
    }

    // For giving hints
    // It is understood here that the hint grid given is essentially correct(likely player's own grid)
    // If not we need to take care of it - Or let them break the code!!
    public int[,] GetHint(int[,] hintGrid)
    {

        // Check the hint grid to see if all the values are correct
        bool check = true;
        for (int i = 0; i < 9; i++)
        {
            if (check == false) // if check if false earlier no point going through the rest of the rows!!
                break;
            for (int j = 0; j < 9; j++)
            {
                if (hintGrid[i, j] != _gridSol[i, j])
                {
                    check = false;
                    break;
                }

            }
        }
        // Return the unmodified grid if check is true
        if (check == true) return hintGrid;
        // otherwise continue
        Random rndHint = new Random();
        int rndHintX = rndHint.Next(0, 9); // Between 0 and 8
        int rndHintY = rndHint.Next(0, 9); // Between 0 and 8
        // We want numbers that are actually empty or wrong
        while (hintGrid[rndHintX, rndHintY] == _gridSol[rndHintX, rndHintY])
        {
            rndHintX = rndHint.Next(0, 9); // Between 0 and 8
            rndHintY = rndHint.Next(0, 9); // Between 0 and 8
        }
        // then set the hint grid's value as the solution grid - automatically corrects itself
        hintGrid[rndHintX, rndHintY] = _gridSol[rndHintX, rndHintY];
        _hintXCoord = rndHintX;
        _hintYCoord = rndHintY;
        // Then return the corrected grid!
        return hintGrid;

    }
    // Used to get the value of the recent hint
    public int getHintCoord(string choice)
    {
        // Any string other than "x" returns the second coordinate. Both are 0 until a hint has
        // been given.
        if (choice == "x") return _hintXCoord;
        else return _hintYCoord;
    }
    // Used to check if the player's grid is correct at all
    public int CheckGrid(int[,] checkGrid)
    {
        // Empty cells count as wrong, since the solution holds only 1 to 9, so a fresh Easy puzzle
        // returns 30.
        int wrongCells = 0; // If wrong cells is 0 then we have a solution - if not then it'll be obvious
        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                if (checkGrid[i, j] != _gridSol[i, j])
                {
                    wrongCells++;
                }
            }
        }
        return wrongCells;
    }

    // Function to verify the type of special cells
    // returns -1 if a special cell isn't found
    // index of _SCarray if found
    /* Types:
     * First reveals the 3x3 block
     * Second reveals the whole row, third the whole column
     * Fourth reveals every cell holding the same value in the whole matrix
     * */
    private int SpecialCellType(int x, int y)
    {
        // Returns the row of _SCarray, which is the cell type. Entries set to -1 by
        // destroySpecialCell never match a coordinate from 0 to 8.
        for (int i = 0; i < 4; i++)
        {
            if (x == _SCarray[i, 0] && y == _SCarray[i, 1])
                return i;
        }
        return -1;
    }

    /* Methods for processing the special cells:    
     */
    public int[,] ArcadeCheckGrid(int[,] grid, int x, int y, int value)
    {                
        int SCType = SpecialCellType(x, y);
        int xblk;
        int yblk;
        if (SCType == 0) // first type - the unique cell!
        {            
            // if its a value unique to the 3x3 block the whole block is revealed
            xblk = x / 3;
            // Integer division picks the block: x = 7 gives xblk = 2, so rows 6 to 8 are revealed.
            yblk = y / 3; // tells us where is the 3x3 block - integer division returns the floor
            for (int i = xblk * 3; i < 3 + 3 * xblk; i++)
            { // chosen as a "choice of preference"
                for (int j = yblk * 3; j < 3 + 3 * yblk; j++)
                {
                    // A special cell that already shows its digit has opened, so it is not
                    // opened again.
                    bool opened = grid[i, j] == _gridSol[i, j];
                    grid[i, j] = _gridSol[i, j]; // reveal the block!                    
                    if (SpecialCellType(i, j) >= 0 && !opened && (i != x || j != y))
                    { // if our "personal space" is taken - so the block contains another special cell
                        // make it go around!!!
                        grid = ArcadeCheckGrid(grid, i, j, grid[i, j]); // again return it to the parent!
                    }                    
                }
            }
        }
        else if (SCType == 2)// second type - row only
        {            
            for (int i = 0; i < 9; i++)
            {                
                // the difﬁcult to ﬁnd the entire “column or row” of that value 
                // related to the selected point is completely revealed.                
                bool opened = grid[x, i] == _gridSol[x, i];
                grid[x, i] = _gridSol[x, i];                
                if (SpecialCellType(x, i) >= 0 && !opened && i != y) // the idea is the same - if another SC is present
                {                                        
                    // recurse until our exit condition
                    grid = ArcadeCheckGrid(grid, x, i, grid[x, i]);
                }
            }

        }
        else if (SCType == 1) // third type - column only
        {
            // Column version
            for (int i = 0; i < 9; i++)
            {
                // the difﬁcult to ﬁnd the entire “column or row” of that value 
                // related to the selected point is completely revealed.                
                bool opened = grid[i, y] == _gridSol[i, y];
                grid[i, y] = _gridSol[i, y];
                if (SpecialCellType(i, y) >= 0 && !opened && i != x) // the idea is the same - if another SC is present
                {
                    // recurse until our exit condition
                    grid = ArcadeCheckGrid(grid, i, y, grid[i, y]);
                }
            }
        }
        else
        {
            // d) the difﬁcult to ﬁnd all occurrences of that value are revealed - entire matrix version                
            // Total matrix version
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    // Every cell whose solution equals value is revealed, so the value the caller
                    // passes decides what opens.
                    if (_gridSol[i, j] == value)
                    {
                        // the difﬁcult to ﬁnd the entire “column or row” of that value 
                        // related to the selected point is completely revealed.                            
                        // this is still done from the x and y values instead of i and j ...
                        bool opened = grid[i, j] == _gridSol[i, j];
                        grid[i, j] = _gridSol[i, j];
                        if (SpecialCellType(i, j) >= 0 && !opened && (i != x || j != y))
                        { // the idea is the same - if another SC is present                                
                            // recurse until our exit condition
                            grid = ArcadeCheckGrid(grid, i, j, grid[i, j]);
                        }
                    }
                }
            }
        }
        return grid; // return the grid back if all else fails - send it to the parent after recursion!
    }   
    


    public bool CheckArcadeVictory(int[,] grid)
    {
        // Empty cells never match the solution, so victory needs every cell filled correctly.
        bool _checkVictory = true;
        for (int i = 0; i < 9; i++)
        {
            if (_checkVictory == false) // if check if false earlier no point going through the rest of the rows!!
                break;
            for (int j = 0; j < 9; j++)
            {
                if (grid[i, j] != _gridSol[i, j])
                {
                    _checkVictory = false;
                    break;
                }
            }
        }
        return _checkVictory;
    }

    public bool IsSpecialCell(int x, int y)
    {
        bool specialCell = false;
        for (int i = 0; i < 4; i++)
        {
            if (_SCarray[i, 0] == x && _SCarray[i, 1] == y)
            {
                specialCell = true;
                break;
            }
        }
        return specialCell;
    }

    /// <summary>
    /// -1 lies outside 0 to 8, so the entry never matches a cell again. Every entry at that cell is
    /// cleared.
    /// </summary>
    public void destroySpecialCell(int x, int y)
    {
        // just make it "-1" which seems impossible in a normal sudoku!!
        for (int i = 0; i < 4; i++)
        {
            if (_SCarray[i, 0] == x && _SCarray[i, 1] == y)
            {
                _SCarray[i, 0] = -1;
                _SCarray[i, 1] = -1;
            }
        }
    }
    // for the arcade mode processing the boxes
    public bool IsCellCorrect(int x, int y, int value)
    {
        // x and y must each be 0 to 8.
        if (value != _gridSol[x, y])
            return false;
        else return true;
    }
    // Game save/load related objects/methods
    public void SaveGame(string filename, string playername, int gametype, int time, int[,] currentgrid,
        int[,] startgrid, int[,] hintgrid, int[,] scells, string difficulty, int level)
    {
        // Need to start by initializing our object
        XmlTextWriter writer = new XmlTextWriter(filename, null);
        // Make it human friendly - indented
        // No tags that would be too advanced for a simple java file - so we're sticking to the basic stuff!
        writer.Formatting = Formatting.Indented;
        // Now it's time to create our document
        writer.WriteStartDocument();
        // So this is our starting element
        writer.WriteStartElement("sudokuplus");
        // So this is our first node
        writer.WriteStartElement("game");
        // Now we store the player name
        writer.WriteStartElement("player");
        writer.WriteString(playername);
        writer.WriteEndElement(); // player

        // Now we store the ones that aren't grids
        //  player -> game type -> time -> 
        writer.WriteStartElement("gameType");
        writer.WriteString(gametype.ToString());
        writer.WriteEndElement(); // game type 
        // Only one of difficulty or level is written. LoadGame picks the same one by gameType, so
        // the two must stay in step.
        if (gametype == 0) // just store the difficulty else level
        {
            writer.WriteStartElement("difficulty");
            writer.WriteString(difficulty);
            writer.WriteEndElement(); // difficulty
        }
        else
        {
            writer.WriteStartElement("level");
            writer.WriteString(level.ToString());
            writer.WriteEndElement(); // level
        }
        writer.WriteStartElement("time");
        writer.WriteString(time.ToString());
        writer.WriteEndElement(); // time
        writer.WriteEndElement(); // game - end of the basic stuff!                    
        // The various grids that need to be saved - going row by row
        writer.WriteStartElement("startGrid");
        for (int i = 0; i < 9; i++)
        {
            writer.WriteStartElement("row");
            for (int j = 0; j < 9; j++)
            {
                writer.WriteStartElement("cell");
                writer.WriteString(startgrid[i, j].ToString());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        writer.WriteEndElement();
        // The solution needs to be included as well
        writer.WriteStartElement("solGrid");
        for (int i = 0; i < 9; i++)
        {
            writer.WriteStartElement("row");
            for (int j = 0; j < 9; j++)
            {
                writer.WriteStartElement("cell");
                writer.WriteString(_gridSol[i, j].ToString());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

        }
        writer.WriteEndElement();
        // the current grid is next
        writer.WriteStartElement("currentGrid");
        for (int i = 0; i < 9; i++)
        {
            writer.WriteStartElement("row");
            for (int j = 0; j < 9; j++)
            {
                writer.WriteStartElement("cell");
                writer.WriteString(currentgrid[i, j].ToString());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        writer.WriteEndElement();
        // the hint grid is next
        writer.WriteStartElement("hintGrid");
        for (int i = 0; i < 9; i++)
        {
            writer.WriteStartElement("row");
            for (int j = 0; j < 9; j++)
            {
                writer.WriteStartElement("cell");
                writer.WriteString(hintgrid[i, j].ToString());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        writer.WriteEndElement();

        // after this we have the special cells which are optional - ONLY STORE THIS FOR ARCADE MODE
        if (gametype == 1)
        {
            // Four rows of two cells, matching the [4, 2] layout of _SCarray. This block is
            // written only when gametype is 1, and LoadGame reads it under the same test.
            writer.WriteStartElement("specialCells");
            for (int i = 0; i < 4; i++)
            {
                writer.WriteStartElement("row");
                for (int j = 0; j < 2; j++)
                {
                    writer.WriteStartElement("cell");
                    writer.WriteString(scells[i, j].ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement(); // i.e. the end of the row
            }
            writer.WriteEndElement(); // i.e. the end of the specialCells tag        
        }

        writer.WriteEndElement(); // Our main sudokuplus element - WE'RE DONE!
        writer.WriteEndDocument(); // So we're done with our file
        writer.Close(); // Close the writer so resources are released    

    }

    public void LoadGame(string filename)
    {        
        // Load the saved file
        XmlDocument writeDoc = new XmlDocument();
        // With no resolver, loading never fetches external DTDs or entities named in the file.
        writeDoc.XmlResolver = null;
        writeDoc.Load(filename);
        // Get the main root element 
        XmlElement mainRoot = writeDoc.DocumentElement;        
        // Now I need to check all the values and assign their member variables
        XmlNode gameRoot = mainRoot.SelectSingleNode("//game");        
        // A missing element gives null here and the read throws; non-numeric text makes
        // Convert.ToInt32 throw a FormatException.
        _playername = gameRoot["player"].InnerText;
        _gametype = Convert.ToInt32(gameRoot["gameType"].InnerText);
        if (_gametype == 0)
            _difficulty = gameRoot["difficulty"].InnerText;
        else
            _level = Convert.ToInt32(gameRoot["level"].InnerText);
        _time = Convert.ToInt32(gameRoot["time"].InnerText);
        // Getting the grids - first is the start grid
        XmlNode tempRow;
        XmlNode tempCol;        
        XmlNode startg = mainRoot.SelectSingleNode("//startGrid");
        _startgrid = new int[9, 9]; // initialize the grid
        // Rows and cells are read by position. XmlDocument drops the indentation whitespace by
        // default, so ChildNodes holds only the row and cell elements that SaveGame wrote.
        for (int i = 0; i < 9; i++)
        {
            tempRow = startg.ChildNodes.Item(i);
            for (int j = 0; j < 9; j++)
            {
                tempCol = tempRow.ChildNodes.Item(j);                
                _startgrid[i, j] = Convert.ToInt32(tempCol.InnerText);
            }
        }
        XmlNode hintg = mainRoot.SelectSingleNode("//hintGrid");
        _hintgrid = new int[9, 9]; // initialize the grid
        for (int i = 0; i < 9; i++)
        {
            tempRow = hintg.ChildNodes.Item(i);
            for (int j = 0; j < 9; j++)
            {
                tempCol = tempRow.ChildNodes.Item(j);
                _hintgrid[i, j] = Convert.ToInt32(tempCol.InnerText);
            }
        }
        XmlNode currg = mainRoot.SelectSingleNode("//currentGrid");
        _currentgrid = new int[9, 9]; // initialize the grid
        for (int i = 0; i < 9; i++)
        {
            tempRow = currg.ChildNodes.Item(i);
            for (int j = 0; j < 9; j++)
            {
                tempCol = tempRow.ChildNodes.Item(j);
                _currentgrid[i, j] = Convert.ToInt32(tempCol.InnerText);
            }
        }                
        XmlNode sg = mainRoot.SelectSingleNode("//solGrid");
        _gridSol = new int[9, 9]; // initialize the grid
        for (int i = 0; i < 9; i++)
        {
            tempRow = sg.ChildNodes.Item(i);
            for (int j = 0; j < 9; j++)
            {
                tempCol = tempRow.ChildNodes.Item(j);
                _gridSol[i, j] = Convert.ToInt32(tempCol.InnerText);
            }
        }
        // Get the special cells - if any - ARCADE MODE ONLY
        if (_gametype == 1)
        {
            XmlNode scells = mainRoot.SelectSingleNode("//specialCells");
            _specialCells = new int[4, 2]; // initialize the grid
            for (int i = 0; i < 4; i++)
            {
                tempRow = scells.ChildNodes.Item(i);
                for (int j = 0; j < 2; j++)
                {
                    tempCol = tempRow.ChildNodes.Item(j);
                    _specialCells[i, j] = Convert.ToInt32(tempCol.InnerText);
                }
            }
            // _SCarray and _specialCells now share one array, so destroySpecialCell also changes
            // what specialCells returns.
            _SCarray = _specialCells;
        }

    }

    // Essential or else Main window will never get this information
    public string playerName
    {
        get
        {
            return this._playername;
        }
    }


    public string difficulty
    {
        get
        {
            return this._difficulty;
        }
    }

    public int gamemode
    {
        get
        {
            return this._gametype;
        }
    }


    /// <summary>
    /// The loaded grids stay null until LoadGame runs, and these properties hand out the arrays
    /// themselves.
    /// </summary>
    public int[,] startGrid
    {
        get
        {
            return this._startgrid;
        }
    }

    public int[,] hintGrid
    {
        get
        {
            return this._hintgrid;
        }
    }

    public int[,] currentGrid
    {
        get
        {
            return this._currentgrid;
        }
    }

    public int[,] specialCells
    {
        get
        {
            return this._specialCells;
        }
    }

    public int[,] gridSol
    {
        get
        {
            return this._gridSol;
        }
    }

    public int time
    {
        get
        {
            return this._time;
        }
    }

    public int level
    {
        get
        {
            return this._level;
        }
    }

}
}
