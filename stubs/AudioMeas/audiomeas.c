/*
 * Stand-in for the native measurement libraries AudioMeas.dll (REAL = float) and
 * AudioMeasDouble.dll (REAL = double, built with -DAUDIOMEAS_DOUBLE) that Keysight.BG1000A's AudioMeasLib calls and that are not in this
 * repository. Own code, written from the DllImports and callers in AudioMeasLib.cs: the same
 * exports, struct layouts and argument orders (cdecl). The Keysight.BG1000A project compiles this file twice
 * with gcc into libAudioMeas.so and libAudioMeasDouble.so; the double library has only the exports
 * that AudioMeasLib declares for it. Work is done in double internally; the
 * temporary buffers the callers hand in are not needed and are left alone.
 * Status codes are Keysight.BG1000A's ErrorCode values: 0 no error, 2 invalid parameter,
 * 3 unknown filter type, 5 insufficient samples.
 */
#include <math.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#ifdef AUDIOMEAS_DOUBLE
#define REAL double
#else
#define REAL float
#endif
#define EXPORT __attribute__((visibility("default")))

typedef struct { REAL rate; uint32_t size; uint16_t range; } Amstruc;
typedef struct { float higher; float lower; } Amimdstruc;

enum { STATUS_OK = 0, INVALID_PARAMETER = 2, UNKNOWN_FILTER_TYPE = 3, INSUFFICIENT_SAMPLES = 5 };

static const double PI = 3.14159265358979323846;

static double *to_double(const REAL *in, uint32_t n)
{
    double *x = malloc(sizeof(double) * (n ? n : 1));
    for (uint32_t i = 0; i < n; i++) x[i] = in[i];
    return x;
}

static double mean(const double *x, uint32_t n)
{
    double s = 0;
    for (uint32_t i = 0; i < n; i++) s += x[i];
    return n ? s / n : 0;
}

/* In-place radix-2 FFT; n is a power of two, sign -1 forward, +1 inverse (unscaled). */
static void fft(double *re, double *im, uint32_t n, int sign)
{
    for (uint32_t i = 1, j = 0; i < n; i++) {
        uint32_t bit = n >> 1;
        for (; j & bit; bit >>= 1) j ^= bit;
        j ^= bit;
        if (i < j) {
            double t = re[i]; re[i] = re[j]; re[j] = t;
            t = im[i]; im[i] = im[j]; im[j] = t;
        }
    }
    for (uint32_t len = 2; len <= n; len <<= 1) {
        double a = sign * 2 * PI / len;
        for (uint32_t k = 0; k < len / 2; k++) {
            double wr = cos(a * k), wi = sin(a * k);
            for (uint32_t i = k; i < n; i += len) {
                uint32_t v = i + len / 2;
                double tr = re[v] * wr - im[v] * wi, ti = re[v] * wi + im[v] * wr;
                re[v] = re[i] - tr; im[v] = im[i] - ti;
                re[i] += tr; im[i] += ti;
            }
        }
    }
}

static double bessel_i0(double x)
{
    double sum = 1, term = 1;
    for (int k = 1; k < 50; k++) {
        term *= (x / (2 * k)) * (x / (2 * k));
        sum += term;
    }
    return sum;
}

/* Window coefficients of the WindowType codes; returns 0 or INVALID_PARAMETER. */
static int window_coeffs(unsigned type, uint32_t n, double *w)
{
    for (uint32_t i = 0; i < n; i++) {
        double x = 2 * PI * i / n;
        switch (type) {
        case 0: w[i] = 1; break;
        case 1: w[i] = 0.5 - 0.5 * cos(x); break;
        case 2: w[i] = 0.35875 - 0.48829 * cos(x) + 0.14128 * cos(2 * x) - 0.01168 * cos(3 * x); break;
        case 5: w[i] = 0.54 - 0.46 * cos(x); break;
        case 6: w[i] = 0.21557895 - 0.41663158 * cos(x) + 0.277263158 * cos(2 * x)
                       - 0.083578947 * cos(3 * x) + 0.006947368 * cos(4 * x); break;
        case 7: {
            double r = 2.0 * i / n - 1, beta = 8.6;
            w[i] = bessel_i0(beta * sqrt(1 - r * r)) / bessel_i0(beta);
            break;
        }
        default: return INVALID_PARAMETER;
        }
    }
    return STATUS_OK;
}

/* Equivalent noise bandwidth of a window, in bins. */
static double enbw(const double *w, uint32_t n)
{
    double s = 0, s2 = 0;
    for (uint32_t i = 0; i < n; i++) { s += w[i]; s2 += w[i] * w[i]; }
    return n * s2 / (s * s);
}

/* Peak amplitude at f (cycles per sample) through a Blackman-Harris window; *phase, when given,
   gets the phase in radians of x ~ cos(2 pi f i + phase). */
static double tone_at(const double *x, uint32_t n, double f, double *phase)
{
    double sr = 0, si = 0, sw = 0;
    for (uint32_t i = 0; i < n; i++) {
        double c = 2 * PI * i / n;
        double w = 0.35875 - 0.48829 * cos(c) + 0.14128 * cos(2 * c) - 0.01168 * cos(3 * c);
        sr += w * x[i] * cos(2 * PI * f * i);
        si -= w * x[i] * sin(2 * PI * f * i);
        sw += w;
    }
    if (phase) *phase = atan2(si, sr);
    return 2 * sqrt(sr * sr + si * si) / sw;
}

static double tone_amplitude(const double *x, uint32_t n, double f)
{
    return tone_at(x, n, f, NULL);
}

/* Largest bins of the Hann spectrum of x less its mean: fills k[0..count-1], each more than 4 bins
   from the ones before. */
static void spectrum_peaks(const double *x, uint32_t n, uint32_t *k, int count)
{
    double *re = calloc(n, sizeof(double)), *im = calloc(n, sizeof(double));
    double m = mean(x, n);
    for (uint32_t i = 0; i < n; i++) re[i] = (x[i] - m) * (0.5 - 0.5 * cos(2 * PI * i / n));
    fft(re, im, n, -1);
    for (int p = 0; p < count; p++) {
        double best = -1;
        k[p] = 1;
        for (uint32_t b = 1; b < n / 2; b++) {
            int near = 0;
            for (int q = 0; q < p; q++) near |= (b + 4 > k[q] && b < k[q] + 4 + 1);
            double mag = re[b] * re[b] + im[b] * im[b];
            if (!near && mag > best) { best = mag; k[p] = b; }
        }
    }
    free(re); free(im);
}

/* Refines a tone near bin k to the frequency (cycles per sample) of largest amplitude. */
static double refine_tone(const double *x, uint32_t n, uint32_t k)
{
    const double g = 0.6180339887498949;
    double a = (k - 1.0) / n, b = (k + 1.0) / n;
    double c = b - g * (b - a), d = a + g * (b - a);
    double fc = tone_amplitude(x, n, c), fd = tone_amplitude(x, n, d);
    for (int it = 0; it < 60; it++) {
        if (fc > fd) { b = d; d = c; fd = fc; c = b - g * (b - a); fc = tone_amplitude(x, n, c); }
        else { a = c; c = d; fc = fd; d = a + g * (b - a); fd = tone_amplitude(x, n, d); }
    }
    return (a + b) / 2;
}

static double fundamental(const double *x, uint32_t n)
{
    uint32_t k;
    spectrum_peaks(x, n, &k, 1);
    return refine_tone(x, n, k);
}

/* Least-squares fit of a constant plus a cosine/sine pair at each of the m frequencies (cycles
   per sample). a[j], b[j] get x ~ a cos(2 pi f i) + b sin(2 pi f i) per tone; resid, when given,
   gets x less the fit. A frequency outside (0, 0.5) is left out with a = b = 0. */
static void fit_tones(const double *x, uint32_t n, const double *f, int m, double *a, double *b, double *resid)
{
    int use[64], k = 1;
    for (int j = 0; j < m; j++) {
        use[j] = f[j] > 1e-9 && f[j] < 0.5 - 1e-9;
        for (int q = 0; q < j; q++) if (use[q] && fabs(f[q] - f[j]) < 1e-9) use[j] = 0;
        k += use[j] ? 2 : 0;
    }
    double *M = calloc(k * (k + 1), sizeof(double)), *v = malloc(sizeof(double) * k), *s = malloc(sizeof(double) * k);
    for (uint32_t i = 0; i < n; i++) {
        int c = 0;
        v[c++] = 1;
        for (int j = 0; j < m; j++)
            if (use[j]) { v[c++] = cos(2 * PI * f[j] * i); v[c++] = sin(2 * PI * f[j] * i); }
        for (int r = 0; r < k; r++) {
            for (int q = 0; q < k; q++) M[r * (k + 1) + q] += v[r] * v[q];
            M[r * (k + 1) + k] += v[r] * x[i];
        }
    }
    for (int col = 0; col < k; col++) {   /* Gauss-Jordan with partial pivoting */
        int p = col;
        for (int r = col + 1; r < k; r++) if (fabs(M[r * (k + 1) + col]) > fabs(M[p * (k + 1) + col])) p = r;
        for (int q = 0; q <= k; q++) { double t = M[col * (k + 1) + q]; M[col * (k + 1) + q] = M[p * (k + 1) + q]; M[p * (k + 1) + q] = t; }
        for (int r = 0; r < k; r++) {
            if (r == col || M[col * (k + 1) + col] == 0) continue;
            double fct = M[r * (k + 1) + col] / M[col * (k + 1) + col];
            for (int q = col; q <= k; q++) M[r * (k + 1) + q] -= fct * M[col * (k + 1) + q];
        }
    }
    for (int r = 0; r < k; r++) s[r] = M[r * (k + 1) + r] != 0 ? M[r * (k + 1) + k] / M[r * (k + 1) + r] : 0;
    for (int j = 0, c = 1; j < m; j++) {
        a[j] = use[j] ? s[c] : 0;
        b[j] = use[j] ? s[c + 1] : 0;
        c += use[j] ? 2 : 0;
    }
    if (resid) {
        for (uint32_t i = 0; i < n; i++) {
            double y = s[0];
            for (int j = 0; j < m; j++)
                if (use[j]) y += a[j] * cos(2 * PI * f[j] * i) + b[j] * sin(2 * PI * f[j] * i);
            resid[i] = x[i] - y;
        }
    }
    free(M); free(v); free(s);
}

static double rms(const double *x, uint32_t n)
{
    double s = 0;
    for (uint32_t i = 0; i < n; i++) s += x[i] * x[i];
    return n ? sqrt(s / n) : 0;
}

/* Peak amplitudes of the tones at f[0..m-1] (cycles per sample), fitted together. */
static void tone_amplitudes(const double *x, uint32_t n, const double *f, int m, double *amp, double *resid)
{
    double a[64], b[64];
    fit_tones(x, n, f, m, a, b, resid);
    for (int j = 0; j < m; j++) amp[j] = hypot(a[j], b[j]);
}

/* ---- level and frequency ---- */

#ifndef AUDIOMEAS_DOUBLE
EXPORT uint16_t measure_freq(Amstruc *s, const REAL *in, REAL *temp, REAL *result)
{
    double *x = to_double(in, s->size);
    *result = (REAL)(fundamental(x, s->size) * s->rate);
    free(x);
    return STATUS_OK;
}

#endif

EXPORT uint16_t measure_rms(Amstruc *s, const REAL *in, REAL *temp, REAL *result)
{
    double *x = to_double(in, s->size);
    *result = (REAL)rms(x, s->size);
    free(x);
    return STATUS_OK;
}

EXPORT uint16_t measure_vpp(Amstruc *s, const REAL *in, REAL *temp, REAL *result)
{
    double lo = in[0], hi = in[0];
    for (uint32_t i = 1; i < s->size; i++) { lo = fmin(lo, in[i]); hi = fmax(hi, in[i]); }
    *result = (REAL)(hi - lo);
    return STATUS_OK;
}

#ifndef AUDIOMEAS_DOUBLE
EXPORT uint16_t measure_dc(Amstruc *s, const REAL *in, REAL *result)
{
    double *x = to_double(in, s->size);
    *result = (REAL)mean(x, s->size);
    free(x);
    return STATUS_OK;
}

#endif

/* ---- window and spectrum ---- */

EXPORT uint16_t apply_window(Amstruc *s, const REAL *in, uint16_t *type, REAL *coeff, REAL *out, REAL *pENBW)
{
    double *w = malloc(sizeof(double) * s->size);
    int status = window_coeffs(*type, s->size, w);
    if (status == STATUS_OK) {
        for (uint32_t i = 0; i < s->size; i++) { coeff[i] = (REAL)w[i]; out[i] = (REAL)(in[i] * w[i]); }
        *pENBW = (REAL)enbw(w, s->size);
    }
    free(w);
    return (uint16_t)status;
}

EXPORT uint16_t compute_fft(Amstruc *s, const REAL *in, REAL *re_out, REAL *im_out)
{
    uint32_t n = s->size;
    if (n == 0 || (n & (n - 1))) return INVALID_PARAMETER;
    double *re = to_double(in, n), *im = calloc(n, sizeof(double));
    fft(re, im, n, -1);
    for (uint32_t i = 0; i < n; i++) { re_out[i] = (REAL)re[i]; im_out[i] = (REAL)im[i]; }
    free(re); free(im);
    return STATUS_OK;
}

/* ---- distortion and noise ---- */

/* THD+N: the residual after the fitted fundamental (and DC) is noise and distortion.
   ratio = residual / total, level = residual in Vrms, sinad = total / residual. */
EXPORT uint16_t measure_thdn(Amstruc *s, REAL customFreq, const REAL *in, REAL *t1, REAL *t2, REAL *t3,
                             REAL *ratio, REAL *level, REAL *sinad)
{
    uint32_t n = s->size;
    double *x = to_double(in, n), *resid = malloc(sizeof(double) * n), amp;
    double f0 = customFreq > 0 ? customFreq / s->rate : fundamental(x, n);
    if (!(f0 > 0 && f0 < 0.5)) { free(x); free(resid); return INVALID_PARAMETER; }
    tone_amplitudes(x, n, &f0, 1, &amp, resid);
    double m = mean(x, n);
    for (uint32_t i = 0; i < n; i++) x[i] -= m;
    double noise = rms(resid, n), total = rms(x, n);
    *ratio = (REAL)(noise / total);
    *level = (REAL)noise;
    *sinad = (REAL)(total / noise);
    free(x); free(resid);
    return STATUS_OK;
}

/* Amplitudes of harmonics 1..count of the fundamental; entries above Nyquist are 0. */
static double harmonics_of(const double *x, uint32_t n, double f0, int count, double *amp, double *resid)
{
    double f[64];
    for (int h = 0; h < count; h++) f[h] = f0 * (h + 1);
    tone_amplitudes(x, n, f, count, amp, resid);
    return amp[0];
}

/* THD over the listed orders, every harmonic up to the 20th fitted together: bar[i] is order i's level in Vrms, level their root sum of squares,
   ratio that over the fundamental's level. */
EXPORT uint16_t measure_thd(Amstruc *s, REAL customFreq, uint16_t count, const uint16_t *orders, const REAL *in,
                            REAL *fft1, REAL *fft2, REAL *win, REAL *pENBW, REAL *ratio, REAL *level,
                            uint16_t *barCount, REAL *bar)
{
    uint32_t n = s->size;
    for (int i = 0; i < count; i++)
        if (orders[i] < 2 || orders[i] > 20) return INVALID_PARAMETER;
    double *x = to_double(in, n), amp[64], sum = 0;
    double f0 = customFreq > 0 ? customFreq / s->rate : fundamental(x, n);
    double h1 = harmonics_of(x, n, f0, 20, amp, NULL) / sqrt(2);
    for (int i = 0; i < count; i++) {
        double v = amp[orders[i] - 1] / sqrt(2);
        bar[i] = (REAL)v;
        sum += v * v;
    }
    double *w = malloc(sizeof(double) * n);
    window_coeffs(2, n, w);
    *pENBW = (REAL)enbw(w, n);
    *level = (REAL)sqrt(sum);
    *ratio = (REAL)(h1 > 0 ? sqrt(sum) / h1 : 0);
    *barCount = count;
    free(x); free(w);
    return STATUS_OK;
}

#ifndef AUDIOMEAS_DOUBLE
/* Signal to noise power ratio; the fundamental and the harmonics up to *harmonics are not noise. */
EXPORT uint16_t measure_snr_freq(Amstruc *s, const REAL *in, REAL *fft1, REAL *fft2, REAL *win, REAL *pENBW,
                                 uint16_t *harmonics, REAL *result)
{
    uint32_t n = s->size;
    int count = *harmonics > 1 ? *harmonics : 1;
    double *x = to_double(in, n), *resid = malloc(sizeof(double) * n), amp[64];
    double a1 = harmonics_of(x, n, fundamental(x, n), count, amp, resid);
    double noise = rms(resid, n);
    *result = (REAL)((a1 * a1 / 2) / (noise * noise));
    *pENBW = 0;
    free(x); free(resid);
    return STATUS_OK;
}

/* Amplitude and phase of both channels at the reference channel's fundamental. */
static void two_channels(Amstruc *s, const REAL *ref, const REAL *ch, double *ref_amp, double *ch_amp, double *phase)
{
    uint32_t n = s->size;
    double *xr = to_double(ref, n), *xc = to_double(ch, n), pr, pc;
    double f0 = fundamental(xr, n);
    *ref_amp = tone_at(xr, n, f0, &pr);
    *ch_amp = tone_at(xc, n, f0, &pc);
    *phase = pc - pr;
    free(xr); free(xc);
}

/* Measured channel's amplitude over the reference's, at the reference fundamental. */
EXPORT uint16_t measure_xtalk(Amstruc *s, const REAL *ref, const REAL *ch, REAL *fft1, REAL *fft2, REAL *win,
                              REAL *pENBW, REAL *result)
{
    double r, c, ph;
    two_channels(s, ref, ch, &r, &c, &ph);
    *result = (REAL)(c / r);
    return STATUS_OK;
}

/* Phase of the measured channel less that of the reference, in degrees within (-180, 180]. */
EXPORT uint16_t measure_phase(Amstruc *s, const REAL *ref, const REAL *ch, REAL *fft1, REAL *fft2, REAL *win,
                              REAL *pENBW, REAL *result)
{
    double r, c, d;
    two_channels(s, ref, ch, &r, &c, &d);
    d *= 180 / PI;
    while (d <= -180) d += 360;
    while (d > 180) d -= 360;
    *result = (REAL)d;
    return STATUS_OK;
}

/* Difference-frequency distortion of a two-tone signal f1 < f2 with levels U1, U2:
   2 IEC 60268 2nd order U(f2-f1) / (U1 + U2); 4 IEC 60268 3rd order (U(2f1-f2) + U(2f2-f1)) / (U1 + U2);
   8 IEC 60118 2nd order U(f2-f1) / sqrt(U1^2 + U2^2); 16 IEC 60118 3rd order U(2f1-f2) / sqrt(U1^2 + U2^2). */
EXPORT uint16_t measure_dfd(Amstruc *s, const REAL *in, REAL *fft1, REAL *fft2, REAL *win, REAL *pENBW,
                            uint16_t *type, REAL *result)
{
    if (*type != 2 && *type != 4 && *type != 8 && *type != 16) return INVALID_PARAMETER;
    uint32_t n = s->size, k[2];
    double *x = to_double(in, n), u[5];
    spectrum_peaks(x, n, k, 2);
    double f1 = refine_tone(x, n, k[0]), f2 = refine_tone(x, n, k[1]);
    if (f1 > f2) { double t = f1; f1 = f2; f2 = t; }
    double f[5] = { f1, f2, f2 - f1, 2 * f1 - f2, 2 * f2 - f1 };
    tone_amplitudes(x, n, f, 5, u, NULL);
    double sum = u[0] + u[1], rss = hypot(u[0], u[1]);
    switch (*type) {
    case 2: *result = (REAL)(u[2] / sum); break;
    case 4: *result = (REAL)((u[3] + u[4]) / sum); break;
    case 8: *result = (REAL)(u[2] / rss); break;
    default: *result = (REAL)(u[3] / rss); break;
    }
    free(x);
    return STATUS_OK;
}

/* Two-tone (SMPTE) IMD: the sidebands at higher +- 1 and 2 times lower, root sum of squares, over
   the higher tone's level. */
EXPORT uint16_t measure_imd(Amstruc *s, Amimdstruc *imd, const REAL *in, REAL *fft1, REAL *fft2, REAL *win,
                            REAL *pENBW, REAL *result)
{
    uint32_t n = s->size;
    double hi = imd->higher / s->rate, lo = imd->lower / s->rate, u[6];
    double f[6] = { hi, lo, hi - lo, hi + lo, hi - 2 * lo, hi + 2 * lo };
    double *x = to_double(in, n);
    tone_amplitudes(x, n, f, 6, u, NULL);
    *result = (REAL)(sqrt(u[2] * u[2] + u[3] * u[3] + u[4] * u[4] + u[5] * u[5]) / u[0]);
    free(x);
    return STATUS_OK;
}

/* ---- filters ---- */

/* The chain is one linear-phase FIR of DESIGN_SIZE - 1 taps, designed by frequency sampling at the
   record's rate; its output is valid after DESIGN_SIZE - 2 samples, which is the delay reported. */
#define DESIGN_SIZE 32768

static const double ccitt_table[][2] = {
    {16.66, -85}, {50, -63}, {100, -41}, {200, -21}, {300, -10.6}, {400, -6.3}, {500, -3.6}, {600, -2},
    {700, -0.9}, {800, 0}, {900, 0.6}, {1000, 1}, {1200, 0}, {1400, -0.9}, {1600, -1.7}, {1800, -2.4},
    {2000, -3}, {2500, -4.2}, {3000, -5.6}, {3500, -8.5}, {4000, -15}, {4500, -25}, {5000, -36}, {6000, -43}};
static const double cmessage_table[][2] = {
    {60, -55.7}, {100, -42.5}, {200, -25.1}, {300, -16.3}, {400, -11.2}, {500, -7.7}, {600, -5}, {700, -2.8},
    {800, -1.3}, {900, -0.3}, {1000, 0}, {1200, -0.4}, {1300, -0.7}, {1500, -1.2}, {1800, -1.3}, {2000, -1.1},
    {2500, -1.1}, {2800, -2}, {3000, -3}, {3300, -5.2}, {3500, -7.1}, {4000, -14.6}, {4500, -22.3}, {5000, -28.7}};

/* Gain of a curve given as (Hz, dB) rows, interpolated over log frequency. */
static double table_gain(const double (*t)[2], int rows, double f)
{
    double db = f <= t[0][0] ? t[0][1] : t[rows - 1][1];
    for (int i = 1; i < rows; i++)
        if (f > t[i - 1][0] && f <= t[i][0]) {
            double r = log(f / t[i - 1][0]) / log(t[i][0] / t[i - 1][0]);
            db = t[i - 1][1] + r * (t[i][1] - t[i - 1][1]);
        }
    return pow(10, db / 20);
}

/* ITU-R 468 response, 0 dB at 1 kHz. */
static double itu468(double f)
{
    double h1 = -4.737338981378384e-24 * pow(f, 6) + 2.043828333606125e-15 * pow(f, 4) - 1.363894795463638e-7 * f * f + 1;
    double h2 = 1.306612257412824e-19 * pow(f, 5) - 2.118150887518656e-11 * pow(f, 3) + 5.559488023498642e-4 * f;
    return 1.246332637532143e-4 * f / sqrt(h1 * h1 + h2 * h2) * pow(10, 18.2 / 20);
}

/* Gain at f Hz of one stage: kind 0 LPF, 1 HPF, 2 weighting, 3 de-emphasis; -1 for an unknown code. */
static double stage_gain(int kind, unsigned code, double f)
{
    double fc, f2 = f * f;
    switch (kind) {
    case 0:
        fc = code == 0 ? 0 : code == 2 ? 3000 : code == 6 ? 15000 : code == 7 ? 20000 : -1;
        return fc < 0 ? -1 : fc == 0 ? 1 : 1 / sqrt(1 + pow(f / fc, 8));
    case 1:
        fc = code == 0 ? 0 : code == 2 ? 20 : code == 10 ? 400 : -1;
        return fc < 0 ? -1 : fc == 0 ? 1 : f == 0 ? 0 : 1 / sqrt(1 + pow(fc / f, 8));
    case 2:
        switch (code) {
        case 0: return 1;
        case 1: return pow(10, 2.0 / 20) * 12194.0 * 12194.0 * f2 * f2 /
                       ((f2 + 20.6 * 20.6) * sqrt((f2 + 107.7 * 107.7) * (f2 + 737.9 * 737.9)) * (f2 + 12194.0 * 12194.0));
        case 2: return itu468(f);
        case 3: return itu468(f) * pow(10, -5.6 / 20);
        case 4: return table_gain(ccitt_table, sizeof ccitt_table / sizeof ccitt_table[0], f);
        case 5: return table_gain(cmessage_table, sizeof cmessage_table / sizeof cmessage_table[0], f);
        default: return -1;
        }
    default:
        return code == 0 ? 1 : -1;
    }
}

/* 0 when every code is known, else UNKNOWN_FILTER_TYPE. */
static int check_chain(const unsigned *codes)
{
    for (int kind = 0; kind < 4; kind++)
        if (stage_gain(kind, codes[kind], 1000) < 0) return UNKNOWN_FILTER_TYPE;
    return STATUS_OK;
}

EXPORT uint16_t measurement_filter_set(uint16_t lpf, uint16_t hpf, uint16_t wf, uint16_t def,
                                       float *userLpf, float *userHpf, float *userWf, float *userDef, uint32_t *delay)
{
    unsigned codes[4] = { lpf, hpf, wf, def };
    if (check_chain(codes) != STATUS_OK) return UNKNOWN_FILTER_TYPE;
    *delay = (lpf || hpf || wf || def) ? DESIGN_SIZE - 2 : 0;
    return STATUS_OK;
}

/* Filters s->size output samples; the input holds them plus the delay that measurement_filter_set
   reports. */
EXPORT uint16_t measurement_filter_apply(Amstruc *s, const float *in, float *temp, uint16_t lpf, uint16_t hpf,
                                         uint16_t wf, uint16_t def, float *userLpf, float *userHpf, float *userWf,
                                         float *userDef, float *out)
{
    unsigned codes[4] = { lpf, hpf, wf, def };
    if (check_chain(codes) != STATUS_OK) return UNKNOWN_FILTER_TYPE;
    if (!(lpf || hpf || wf || def)) {
        for (uint32_t i = 0; i < s->size; i++) out[i] = in[i];
        return STATUS_OK;
    }
    const uint32_t L = DESIGN_SIZE, taps = L - 1;
    double *re = malloc(sizeof(double) * L), *im = calloc(L, sizeof(double)), *g = malloc(sizeof(double) * taps);
    for (uint32_t k = 0; k < L; k++) {
        double f = (k <= L / 2 ? k : L - k) * (double)s->rate / L;
        re[k] = 1;
        for (int kind = 0; kind < 4; kind++) re[k] *= stage_gain(kind, codes[kind], f);
    }
    fft(re, im, L, 1);
    for (uint32_t t = 0; t < taps; t++) {
        double c = 2 * PI * (t + 1) / L;
        g[t] = re[(t + 1 + L / 2) % L] / L * (0.42 - 0.5 * cos(c) + 0.08 * cos(2 * c));
    }
    for (uint32_t i = 0; i < s->size; i++) {
        double y = 0;
        for (uint32_t t = 0; t < taps; t++) y += g[t] * in[i + taps - 1 - t];
        out[i] = (float)y;
    }
    free(re); free(im); free(g);
    return STATUS_OK;
}

#endif

/* ---- scope measurements on a pulse train ---- */

enum { VPP, POS_WIDTH, NEG_WIDTH, RISE_OVERSHOOT, FALL_OVERSHOOT, PERIOD, FREQUENCY, DUTY, FALL_TIME, RISE_TIME };

/* Time (in samples) at which x crosses level between samples j and j + 1. */
static double cross_at(const REAL *x, uint32_t j, double level)
{
    return j + (level - x[j]) / (x[j + 1] - x[j]);
}

/* Top and base are the most common levels of the upper and lower half (histogram); edges are the
   50 % crossings; rise and fall times run from 10 % to 90 % of top - base. */
static uint16_t scope(REAL rate, uint32_t n, const REAL *x, int what, REAL *out)
{
    enum { BINS = 100 };
    if (n < 2) return INSUFFICIENT_SAMPLES;
    double mn = x[0], mx = x[0];
    for (uint32_t i = 1; i < n; i++) { mn = fmin(mn, x[i]); mx = fmax(mx, x[i]); }
    out[0] = (REAL)(mx - mn);
    if (what == VPP) return STATUS_OK;
    if (mx == mn) return INSUFFICIENT_SAMPLES;
    int count[BINS] = { 0 };
    double sum[BINS] = { 0 };
    for (uint32_t i = 0; i < n; i++) {
        int b = (int)((x[i] - mn) / (mx - mn) * BINS);
        b = b >= BINS ? BINS - 1 : b;
        count[b]++; sum[b] += x[i];
    }
    int lo = 0, hi = BINS - 1;
    for (int b = 0; b < BINS / 2; b++) if (count[b] > count[lo]) lo = b;
    for (int b = BINS / 2; b < BINS; b++) if (count[b] > count[hi]) hi = b;
    double base = sum[lo] / count[lo], top = sum[hi] / count[hi], amp = top - base;
    if (what == RISE_OVERSHOOT) { out[0] = (REAL)((mx - top) / amp * 100); return STATUS_OK; }
    if (what == FALL_OVERSHOOT) { out[0] = (REAL)((base - mn) / amp * 100); return STATUS_OK; }
    double mid = base + amp / 2, p10 = base + amp / 10, p90 = top - amp / 10;
    double firstRise = -1, lastRise = -1, lastFall = -1, high = 0, low = 0, edge = 0;
    int rises = 0, highs = 0, lows = 0, edges = 0;
    for (uint32_t j = 0; j + 1 < n; j++) {
        int up = x[j] < mid && x[j + 1] >= mid, down = x[j] >= mid && x[j + 1] < mid;
        if (!up && !down) continue;
        double t = cross_at(x, j, mid);
        if (up) {
            if (lastFall >= 0) { low += t - lastFall; lows++; }
            if (firstRise < 0) firstRise = t;
            lastRise = t; rises++;
        } else {
            if (lastRise >= 0) { high += t - lastRise; highs++; }
            lastFall = t;
        }
        if ((what == RISE_TIME && up) || (what == FALL_TIME && down)) {
            double start = up ? p10 : p90, end = up ? p90 : p10;
            int32_t a = (int32_t)j, b = (int32_t)j + 1;
            while (a > 0 && (up ? x[a] > start : x[a] < start)) a--;
            while (b < (int32_t)n - 1 && (up ? x[b] < end : x[b] > end)) b++;
            if ((up ? x[a] <= start : x[a] >= start) && (up ? x[b] >= end : x[b] <= end)) {
                edge += cross_at(x, b - 1, end) - cross_at(x, a, start);
                edges++;
            }
        }
    }
    double period = rises > 1 ? (lastRise - firstRise) / (rises - 1) : 0;
    switch (what) {
    case POS_WIDTH: if (!highs) return INSUFFICIENT_SAMPLES; out[0] = (REAL)(high / highs / rate); break;
    case NEG_WIDTH: if (!lows) return INSUFFICIENT_SAMPLES; out[0] = (REAL)(low / lows / rate); break;
    case PERIOD: if (!period) return INSUFFICIENT_SAMPLES; out[0] = (REAL)(period / rate); break;
    case FREQUENCY: if (!period) return INSUFFICIENT_SAMPLES; out[0] = (REAL)(rate / period); break;
    case DUTY: if (!period || !highs) return INSUFFICIENT_SAMPLES; out[0] = (REAL)(high / highs / period * 100); break;
    default: if (!edges) return INSUFFICIENT_SAMPLES; out[0] = (REAL)(edge / edges / rate); break;
    }
    return STATUS_OK;
}

EXPORT uint16_t measure_vpp_scope(REAL rate, uint32_t n, const REAL *in, REAL *out) { return scope(rate, n, in, VPP, out); }
EXPORT uint16_t measure_pos_width(REAL rate, uint32_t n, const REAL *in, REAL *out) { return scope(rate, n, in, POS_WIDTH, out); }
EXPORT uint16_t measure_neg_width(REAL rate, uint32_t n, const REAL *in, REAL *out) { return scope(rate, n, in, NEG_WIDTH, out); }
EXPORT uint16_t measure_rise_overshoot(REAL rate, uint32_t n, const REAL *in, REAL *out) { return scope(rate, n, in, RISE_OVERSHOOT, out); }
EXPORT uint16_t measure_fall_overshoot(REAL rate, uint32_t n, const REAL *in, REAL *out) { return scope(rate, n, in, FALL_OVERSHOOT, out); }
EXPORT uint16_t measure_period(REAL rate, uint32_t n, const REAL *in, REAL *out) { return scope(rate, n, in, PERIOD, out); }
EXPORT uint16_t measure_freq_scope(REAL rate, uint32_t n, const REAL *in, REAL *out) { return scope(rate, n, in, FREQUENCY, out); }
EXPORT uint16_t measure_duty_cycle(REAL rate, uint32_t n, const REAL *in, REAL *out) { return scope(rate, n, in, DUTY, out); }
EXPORT uint16_t measure_fall_time(REAL rate, uint32_t n, const REAL *in, REAL *out) { return scope(rate, n, in, FALL_TIME, out); }
EXPORT uint16_t measure_rise_time(REAL rate, uint32_t n, const REAL *in, REAL *out) { return scope(rate, n, in, RISE_TIME, out); }
