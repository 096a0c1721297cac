/*
 * Runs the rules of a mill game on a board whose cell numbering, neighbour table and tap geometry
 * come from a subclass. Each tap enters through onTap, which turns the point into a cell with
 * getCell. It then removes an opponent piece if a mill is pending, places a piece while beginning
 * is set (begin), or selects and moves one (play). These paths share the pieces array indexed by
 * cell, the per-colour lists and counts, and the turn flag, whose setter also tests whether the
 * new mover is blocked. Wins go out through onWin from that setter and from the count setters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using System.Windows.Media.Imaging;

namespace NineMens7.Game
{
    public abstract class Board
    {

        /// <summary>
        /// The argument is true when red wins: a yellow count below three passes true, and a
        /// blocked mover passes the opposite of its own colour.
        /// </summary>
        public delegate void onWinDelegate(bool red);
      
        public event onWinDelegate onWin;

        /// <summary>
        /// neighbors is static and filled by each subclass's static constructor, and each board puts
        /// its own table back when it is created; each row lists neighbours in four directions, -1
        /// meaning none.
        /// </summary>
        protected static int[][] neighbors;
        private bool _red = false;

        protected static double radius = 22;

        /// <summary>
        /// True during placement; begin clears it after 2 × allowedPieces placements, e.g. 18 with
        /// nine pieces each.
        /// </summary>
        private bool beginning;

        protected TextBlock status;
        protected TextBlock redScore;
        protected TextBlock yellowScore;

        protected Piece currentPiece;

        private UIElementCollection layout;
        private int posed;
        protected abstract string imageName { get; }

        private List<Piece> reds;
        private List<Piece> yellows;

        /// <summary>
        /// Indexed by cell number; null marks an empty cell, and each occupied slot holds a Piece
        /// whose position equals that index.
        /// </summary>
        protected Piece[] pieces;

        /// <summary>
        /// Board image margin, which getPosition adds so that pieces placed in the page layout sit
        /// over the points getCell measures inside the image.
        /// </summary>
        protected double offsetX;
        protected double offsetY;

        /// <summary>
        /// Setting red changes the turn; a repeated value does nothing. After placement, if the
        /// player now on turn may not jump and has no piece with a free neighbour, the other side
        /// wins.
        /// </summary>
        private bool red
        {
            get
            {
                return _red;
            }
            set
            {
                if (_red == value)
                    return;
                _red = value;
                status.Text = _red ? "Red" : "Yellow";
                List<Piece> opp = _red ? reds : yellows;
                // With no pieces yet, during placement, or with three pieces or fewer that may
                // jump, being blocked is not a loss.
                if (opp.Count == 0 || beginning || (canJump && opp.Count <= 3))
                    return;
                foreach (Piece p in opp)
                {
                    int[] mv = neighbors[p.position];
                    foreach (int po in mv)
                    {
                        if (po != -1 && pieces[po] == null)
                        {//uno dei vicini è libero
                            return;
                        }
                    }
                }
                if (onWin != null)
                {
                    onWin(!_red);
                }
            }
        }

        /// <summary>
        /// Yellow pieces on the board; falling below three after placement raises a red win, while
        /// the same drop during placement is not a loss.
        /// </summary>
        private int _posedY=0;
        private int posedY
        {
            get
            {
                return _posedY;
            }
            set
            {
                _posedY = value;
                if (!beginning && _posedY < 3 && onWin != null)
                {
                    onWin(true);
                }
                yellowScore.Text = "Yellow: "+_posedY;
            }
        }
        
        private int _posedR=0;
        private int posedR
        {
            get
            {
                return _posedR;
            }
            set
            {
                _posedR = value;
                if (!beginning && _posedR < 3 && onWin != null)
                {
                    onWin(false);
                }
                redScore.Text = "Red: "+_posedR;
            }
        }

        protected bool _hasToRemove = false;
        protected bool hasToRemove
        {
            get { return _hasToRemove; 
            }
            // Setting true also computes onlyMill for the side about to lose a piece. It is true
            // when every one of that side's pieces sits in a mill, or when the side has none, and
            // then a mill piece may be taken.
            set
            {
                _hasToRemove = value;
                if (!hasToRemove)
                    return;
                List<Piece> pl = _red ? yellows : reds;
                foreach(Piece p in pl){
                    if(!checkMill(p.position, !_red, false)){
                        onlyMill=false;
                        return;
                    }
                }
                onlyMill=true;
            }
        }

        private int allowedPieces;
        private bool canJump;
        private bool onlyMill = false;

        EventHandler<GestureEventArgs> handler;

        /// <summary>
        /// The counts are zeroed before the lists exist; their setters only write score text here,
        /// because onWin has no subscriber until construction ends.
        /// </summary>
        public Board(TextBlock status, TextBlock rS, TextBlock yS, UIElementCollection l, Image img, double offsetX, double offsetY, EventHandler<GestureEventArgs> handler, int allowedPieces, bool canJump, bool redBegins)
        {
            this.canJump = canJump;
            this.allowedPieces = allowedPieces;
            layout = l;
            posed = 0;
            this.status = status;
            redScore = rS;
            yellowScore = yS;
            this.offsetX = offsetX;
            this.offsetY = offsetY;
            posedY = 0;
            posedR = 0;
            reds = new List<Piece>();
            yellows = new List<Piece>();
            // _red starts opposite to redBegins, so this first set writes the status; it comes before
            // beginning becomes true, so the blocked check runs on an empty list and returns.
            _red = !redBegins;
            red = redBegins;
            beginning = true;
            this.handler = handler;
            img.Source = new BitmapImage(new Uri("../Images/"+imageName, UriKind.Relative));
        }

        private void deHighlight()
        {
            if (currentPiece != null)
            {
                currentPiece.deHighlight();
            }
            currentPiece = null;
        }

        /// <summary>
        /// Tests the eight points of a 3×3 grid, taking both x and y from circle and skipping the
        /// centre. Returns i + 3j + offset for the first point within radius of p, or -1. Example:
        /// p = (240, 22) with circle {22, 240, 458} matches i = 1, j = 0.
        /// </summary>
        protected int getCellInCircle(Point p, double[] circle, int offset)
        {
            double posX = p.X;
            double posY = p.Y;
            //centri dei cerchi
            for (int i = 0; i < 3; i++)
            {
                double dx = circle[i] - posX;
                for (int j = 0; j < 3; j++)
                {
                    if (i == 1 && j == 1)
                        continue;
                    double dy = circle[j] - posY;
                    double dist = Math.Sqrt(dx * dx + dy * dy);
                    if (dist <= radius)
                    {
                        return i + j * 3 + offset;
                    }
                }
            }
            return -1;
        }

        protected abstract int getCell(Point p);
        protected abstract Point getPosition(int cell);

        /// <summary>
        /// A tap off every cell clears the selection. A pending removal takes priority over placing
        /// or moving, and during it taps on empty cells or own pieces do nothing.
        /// </summary>
        public void onTap(Point p)
        {
            int cell = getCell(p);
            if (cell == -1)
            {
                deHighlight();
                return;
            }
            if (hasToRemove)
            {
                Piece pp = pieces[cell];
                if (pp != null)
                {
                    if (pp.red != red)
                    {
                        if (!onlyMill && checkMill(cell, !red, false ))
                        {
                            return;
                        }
                        onlyMill=false;
                        if (red)
                        {
                            yellows.Remove(pp);
                            // This decrement can raise onWin, and the turn switch below can raise
                            // it again for a blocked player, so a listener may be called twice in
                            // one tap.
                            posedY--;
                        }
                        else
                        {
                            reds.Remove(pp);
                            posedR--;
                        }
                        layout.Remove(pp.icon);
                        pieces[cell] = null;
                        hasToRemove = false;
                        red = !red;
                    }
                }
            }
            else
            {
                if(beginning){
                    begin(cell);
                }else{
                    play(cell);}
            }
        }

        private void play(int cell)
        {
            Piece p = pieces[cell];
            if (p == null)
            {
                if (currentPiece != null)
                {
                    int[] mv = neighbors[currentPiece.position];
                    //cell contiene l'indice di dove adesso il pezzo selezionato potrà andare
                    foreach (int po in mv)
                    {
                        if(po!=cell){
                            if(!canJump)
                                continue;
                            if ((red?_posedR:_posedY) > 3)
                                continue;
                        }  
                        pieces[currentPiece.position] = null;
                        pieces[cell] = currentPiece;
                        currentPiece.setPosition(cell, getPosition(cell));
                        deHighlight();
                        //la mossa è andata a buon fine
                        if (!checkMill(cell, red))
                        {
                            red = !red;
                        }
                        break;
                    }
                }
                return;
            }
            deHighlight();
            if (p.red != red)
                return;//non puoi prendere le pedine dell'altro

            currentPiece = p;
            currentPiece.highlight();
        }

        private void begin(int cell)
        {
            if (pieces[cell] != null)
            {
                //cliccato sopra a un pezzo preesistente
                return;
            }
                Point p = getPosition(cell);
                Piece piece = new Piece(red, p, cell, handler);
                pieces[cell] = piece;
                posed++;
                if (!red)
                {
                    yellows.Add(piece);
                    posedY++;
                }
                else
                {
                    reds.Add(piece);
                    posedR++;
                }
                // Cleared before the turn switch, so the blocked check already applies to the
                // first move of the moving phase.
                if (posed >= 2 * allowedPieces)
                {
                    beginning = false;
                }
                if (!checkMill(cell, red))
                {
                    red = !red;
                }
                layout.Add(piece.icon);
        }

        /// <summary>
        /// Follows neighbors from cell in direction dir for up to two steps, writing each cell
        /// reached at the next index of res; e.g. cell 0, dir 2 writes 1, then 2.
        /// </summary>
        protected void getN(int cell, int dir, int[] res, ref int index)
        {
            int[] a = neighbors[cell];
            if (a[dir] != -1)
            {
                res[++index] = a[dir];
                int[] b = neighbors[a[dir]];
                if (b[dir] != -1)
                {
                    res[++index] = b[dir];
                }
            }
        }

        /// <summary>
        /// Gathers the cells on both sides of cell along one axis and reports a mill only when two
        /// were found and both hold rred pieces. res has two slots, so each line must have three
        /// cells. Example: cell 3 on axis 0/2 gathers 12 and 21.
        /// </summary>
        protected bool check(int cell, int d1, int d2, bool rred)
        {
            int[] res = new int[2] { -1, -1 };
            int index = -1;
            getN(cell, d1, res, ref index);
            getN(cell, d2, res, ref index);
            bool ok = true;
            foreach (int p in res)
            {
                if (p == -1)
                {
                    ok = false;
                    break;
                }
                Piece pe = pieces[p];
                if (pe == null || pe.red != rred)
                {
                    ok = false;
                    break;
                }
            }
            if (ok)
            {//mulino formato da d1 e d2
                return true;
            }
            return false;
        }

        

        protected bool checkMill(int cell, bool rred)
        {
            return checkMill(cell, rred, true);
        }

        /// <summary>
        /// Tests both axes: directions 0 with 2, and 1 with 3. The cell itself is not read, since
        /// callers pass one already holding a rred piece. With hasSideEffects false it only
        /// answers; otherwise it sets hasToRemove and appends to the status text.
        /// </summary>
        protected virtual bool checkMill(int cell, bool rred, bool hasSideEffects)
        {
                if (check(cell, 0, 2, rred) || check(cell, 1, 3, rred))
                {
                    //uno dei due avversari può essere rimosso

                    if (hasSideEffects)
                    {
                        hasToRemove = true;
                        status.Text += " mades a mill";
                    }

                    return true;
                }
                return false;
        }
    }
}
